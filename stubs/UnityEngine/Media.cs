// Stand-in for the game engine's cameras, sound, effects and art (not the engine): nothing is drawn or heard; the host's
// Sounds list names each clip a source starts while it is enabled and not muted.
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        float endsAt = -1f;
        public bool isPlaying { get { return endsAt >= 0 && (loop || Time.time < endsAt); } }
        public void Play()
        {
            if (clip == null) return;
            endsAt = Time.time + clip.length;
            Heard(clip);
        }
        public void Stop() { endsAt = -1f; }
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Heard(oneShot); }
        void Heard(AudioClip c) { if (enabled && !mute && gameObject.activeInHierarchy) Host.Sounds.Add(c.name); }
    }

    // Alive from the start until it is stopped, its children counted.
    public class ParticleSystem : Component
    {
        bool playing = true;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public bool IsAlive() { return GetComponentsInChildren<ParticleSystem>().Any(p => p.playing); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Material : Object { }
    public class Sprite : Object { }

    public class SkinnedMeshRenderer : Behaviour
    {
        public Material[] materials = new Material[0];
    }

    public class GUITexture : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}
