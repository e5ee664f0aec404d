// Stand-in for Unity's UNet (UnityEngine.Networking). Not a network: the one process is the host,
// so it is the server and the local client at once.
using System;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer
        {
            get { return true; }
        }

        public bool isLocalPlayer
        {
            get { return true; }
        }

        /// <summary>
        /// Called before Start on the local player's scripts.
        /// </summary>
        public virtual void OnStartLocalPlayer()
        {
        }
    }

    /// <summary>
    /// Marks a method the client asks the server to run; on the host it runs where it is called.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandAttribute : Attribute
    {
    }

    public static class NetworkServer
    {
        /// <summary>
        /// With no other client, the object that Instantiate put into the scene is already in
        /// play for all.
        /// </summary>
        public static void Spawn(GameObject obj)
        {
        }
    }
}
