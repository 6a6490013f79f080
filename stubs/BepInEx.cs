// Stand-in for BepInEx, the plugin loader that H3VR runs: the plugin base class and
// the attributes by which the loader finds a plugin, keeping the values they are given.
using System;
using UnityEngine;

namespace BepInEx
{
    /// <summary>
    /// Empty here; BepInEx's BaseUnityPlugin also provides Logger, Config and Info.
    /// </summary>
    public class BaseUnityPlugin : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID;
        public string Name;
        public string Version;

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInProcess : Attribute
    {
        public string ProcessName;

        public BepInProcess(string ProcessName)
        {
            this.ProcessName = ProcessName;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public string DependencyGUID;
        public string MinimumVersion;

        public BepInDependency(string DependencyGUID, string MinimumVersion)
        {
            this.DependencyGUID = DependencyGUID;
            this.MinimumVersion = MinimumVersion;
        }
    }
}
