// Stand-in for the game engine's animation system (not the engine): the Animator is a store of parameters and a state name
// that the host sets; state machine behaviours are called by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { RightHand }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return stateName == name || stateName != null && stateName.EndsWith("." + name); }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public bool applyRootMotion;
        // Host side: the state that the animation controller is in.
        public string stateName = "Idle";

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        /// <summary>
        /// The trigger stays true until ResetTrigger in this stub, unlike Unity, where a transition
        /// that uses it clears it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = stateName }; }
        /// <summary>
        /// True only for the current state in this stub, whereas Unity answers whether the
        /// controller has that state at all.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) { return layerIndex == 0 && stateID == StringToHash(stateName); }
        public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }
        /// <summary>
        /// The IK setters do nothing in this stub, unlike Unity's, which move the IK goals.
        /// </summary>
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        internal override void OnCloned(System.Func<Object, Object> remap) { parameters = new Dictionary<string, object>(parameters); }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animation : Behaviour { }
}
