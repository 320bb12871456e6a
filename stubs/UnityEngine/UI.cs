// Stand-in for the game engine's UI (not the engine): labels, images and buttons hold their values; the host clicks buttons.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<(Object target, Action<Object> call)> calls = new List<(Object, Action<Object>)>();
        // Host side: a call saved with the scene or prefab; its target follows the object when it is instantiated.
        public void AddCall(Object target, Action<Object> call) { calls.Add((target, call)); }
        public void Invoke()
        {
            foreach (var (target, call) in calls.ToArray()) if (target != null) call(target);
        }
        internal UnityEvent CopyFor(Func<Object, Object> remap)
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.calls = calls.ConvertAll(c => (remap(c.target), c.call));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public enum Type { Simple, Filled }
        float fill = 1f;
        public Sprite sprite;
        public Type type;
        public float fillAmount { get { return fill; } set { fill = Math.Max(0f, Math.Min(1f, value)); } }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void OnCloned(Func<Object, Object> remap) { onClick = (ButtonClickedEvent)onClick.CopyFor(remap); }
    }
}
