// Replacement for the Standard Assets' CrossPlatformInputManager: named virtual axes that on-screen
// controls set and the scripts read. Written from its callers, not the original.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> g_Axes = new Dictionary<string, float>();

        /// <summary>
        /// 0 for an axis nobody set.
        /// </summary>
        public static float GetAxis(string name)
        {
            float value;
            return g_Axes.TryGetValue(name, out value) ? value : 0f;
        }

        public static void SetAxis(string name, float value)
        {
            g_Axes[name] = value;
        }
    }
}
