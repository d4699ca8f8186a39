using UnityEngine;

namespace Model
{
    public static class Define
    {
        /// <summary>
        /// True while the game runs in the editor's Play mode.
        /// </summary>
        public static bool UnityEditor => Application.isEditor;

        /// <summary>
        /// The hotfix runs as a normal .NET assembly, not interpreted.
        /// </summary>
        public static readonly bool IsILRuntime = false;
    }
}
