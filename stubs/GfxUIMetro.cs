// Stand-in for GfxUIMetro, the control panel that hosts the app: reads the app's Resources.resw.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GfxUIMetro
{
    public static class Utils
    {
        public static string LoadResource(string name)
        {
            XDocument resources = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources.resw"));
            return resources.Root.Elements("data").First(d => (string)d.Attribute("name") == name).Element("value").Value;
        }
    }
}
