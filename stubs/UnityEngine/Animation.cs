// Stands in for the engine's animation module: Animator keeps its parameters and the state last played, nothing is animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        public int nameHash { get { return Animator.StringToHash(name); } }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
        public int shortNameHash;
        public float normalizedTime;

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == fullPathHash || h == shortNameHash;
        }
    }

    public class Animator : Behaviour
    {
        class State
        {
            public readonly Dictionary<string, AnimatorControllerParameter> info = new Dictionary<string, AnimatorControllerParameter>();
            public readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public readonly Dictionary<Type, StateMachineBehaviour> behaviours = new Dictionary<Type, StateMachineBehaviour>();
            public AnimatorStateInfo current;
        }

        [NonSerialized] State state;
        State S { get { return state ?? (state = new State()); } }

        public float speed = 1f;
        public bool applyRootMotion;
        public int layerCount { get { return 1; } }

        static readonly Dictionary<int, string> hashedNames = new Dictionary<int, string>();

        // FNV-1a over the UTF-16 code units: the same name always gives the same hash. The name is kept so that a
        // parameter set by hash is the one set by name.
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
                hashedNames[(int)h] = name ?? "";
                return (int)h;
            }
        }

        static string NameOf(int id) { return hashedNames.TryGetValue(id, out string n) ? n : "#" + id; }

        public AnimatorControllerParameter[] parameters { get { return S.info.Values.ToArray(); } }

        /// <summary>
        /// Set creates any parameter it has not seen before; Unity warns and ignores a name missing
        /// from the controller, and its getters warn where Get just returns the default.
        /// </summary>
        void Set(string name, AnimatorControllerParameterType type, object value)
        {
            if (!S.info.ContainsKey(name)) S.info[name] = new AnimatorControllerParameter { name = name, type = type };
            S.values[name] = value;
        }

        T Get<T>(string name) { return S.values.TryGetValue(name, out object v) && v is T t ? t : default(T); }

        public void SetBool(string name, bool value) { Set(name, AnimatorControllerParameterType.Bool, value); }
        public void SetFloat(string name, float value) { Set(name, AnimatorControllerParameterType.Float, value); }
        public void SetInteger(string name, int value) { Set(name, AnimatorControllerParameterType.Int, value); }
        public void SetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, true); }
        public void ResetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, false); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(StringToHash(stateName), layer, normalizedTime); }

        /// <summary>
        /// The layer is ignored and the time never advances; Unity's default normalizedTime is
        /// negative infinity, not 0.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            S.current = new AnimatorStateInfo { fullPathHash = stateNameHash, shortNameHash = stateNameHash, normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return S.current; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public bool IsInTransition(int layerIndex) { return false; }

        /// <summary>
        /// Unity keeps the controller's parameters and resets their values; this empties the list,
        /// so parameters reads empty afterwards.
        /// </summary>
        public void Rebind()
        {
            S.info.Clear();
            S.values.Clear();
            S.current = default(AnimatorStateInfo);
        }

        /// <summary>
        /// Does nothing; Unity's Animator.Update steps the animation by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }

        // One kept instance per animator and type, so that subscriptions made to it hold.
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            // Unity returns null when the controller has no such behaviour; this creates one, so
            // GetBehaviours always returns exactly one.
            if (!S.behaviours.TryGetValue(typeof(T), out StateMachineBehaviour b))
                S.behaviours[typeof(T)] = b = (T)Activator.CreateInstance(typeof(T), true);
            return (T)b;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new[] { GetBehaviour<T>() }; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        // Linear between keys, held flat outside them, 0 with no keys.
        public float Evaluate(float time)
        {
            // Unity interpolates using each key's tangents, so its values between keys differ from
            // this straight line.
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time;
                    return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
