// Stand-in for OtherLoader, the H3VR mod that loads item asset bundles: nothing is
// loaded; a registration is printed as one line, with the bundles of each list.
using System;

namespace OtherLoader
{
    public class OtherLoader
    {
        public static void RegisterDirectLoad(string folderPath, string guid, string dependencies, string loadFirst, string loadAny, string loadLast)
        {
            Console.WriteLine("OtherLoader: " + guid + " registered from " + folderPath + ", after [" + dependencies + "], loads first [" + loadFirst + "], any [" + loadAny + "], last [" + loadLast + "]");
        }
    }
}
