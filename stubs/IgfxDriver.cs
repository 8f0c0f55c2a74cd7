// Stand-in for the Intel graphics driver (a device): fields only, whoever runs the app puts the hardware in.
using System.Collections.Generic;
using ServiceLibrary;

namespace IgfxDriver
{
    public static class Driver
    {
        public static string AdapterName;// null: no driver loaded
        public static uint FamilyName;
        public static SortedDictionary<uint, List<DPLeafDevice>> Ports = new SortedDictionary<uint, List<DPLeafDevice>>();// port type -> its leaves
        public static Dictionary<(uint, string), string> Monitors = new Dictionary<(uint, string), string>();// (port type, RAD such as "2.1") -> EDID name
    }
}
