// Stand-in for the Unity engine (UnityEngine): legacy Animation and the Animator state machine.
// Nothing moves; Animation does nothing, and the Animator's current state comes
// from a mapping the host fills in (flag name to state name, plus a default state).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        // Host side: while a flag in this map is set, its state is the current one.
        public Dictionary<string, string> stateForFlag = new Dictionary<string, string>();
        public string defaultState = "";

        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { flags[name] = value; }
        public bool GetBool(string name) => flags.TryGetValue(name, out bool v) && v;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            foreach (var kv in stateForFlag)
                if (GetBool(kv.Key)) return new AnimatorStateInfo(kv.Value);
            return new AnimatorStateInfo(defaultState);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        internal AnimatorStateInfo(string name) { stateName = name; }

        public bool IsName(string name) => name == stateName;
    }
}
