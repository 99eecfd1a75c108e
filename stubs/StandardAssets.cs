// Stand-in for Unity's Standard Assets: the first person controller (its head bob switch), the cross-platform
// input axes (the host sets them) and the blur image effect (a plain component, nothing drawn).
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public bool m_UseHeadBob = true;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }

        // The host's input: what the virtual joystick reports for this axis.
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Clear() { axes.Clear(); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }
}
