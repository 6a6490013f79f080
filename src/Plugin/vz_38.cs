/*
 * BepInEx plugin entry point that, on Awake, registers the assembly's own folder with OtherLoader
 * for direct asset loading under this plugin's identifier.
 */
using System.IO;
using System.Reflection;
using BepInEx;
using UnityEngine;

[BepInPlugin("Pellelia.vz_38", "vz_38", "1.0.0")]
[BepInProcess("h3vr.exe")]
[BepInDependency("h3vr.otherloader", "1.3.0")]
public class vz_38Plugin : BaseUnityPlugin
{
    public vz_38Plugin()
    { }
    private static readonly string BasePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

    private void Awake()
    {
        LoadAssets();
    }

    void LoadAssets()
    {
        OtherLoader.OtherLoader.RegisterDirectLoad(BasePath, "Pellelia.vz_38", "", "", "vz38", "");
    }
}
