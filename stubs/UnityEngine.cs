// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that
// src/ uses, enough for the library to build and run outside Unity.
namespace UnityEngine
{
    /// <summary>
    /// Base class of assets; in Unity the editor creates and saves them.
    /// </summary>
    public class ScriptableObject
    {
    }

    /// <summary>
    /// Marks an asset type for the editor's Create menu; carries nothing here.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : System.Attribute
    {
    }

    public static class Debug
    {
        /// <summary>
        /// Writes the message as a line on standard output, where the Unity console would show it.
        /// </summary>
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
