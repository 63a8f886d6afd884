// Stand-in for the Windows Runtime API Windows.ApplicationModel.Resources.ResourceLoader:
// reads the strings of a .resw file under the application's base directory.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Windows.ApplicationModel.Resources
{
    public class ResourceLoader
    {
        private readonly string path;

        // "MathLibrary/MathResources" is the file MathLibrary/MathResources.resw.
        public ResourceLoader(string name)
        {
            path = Path.Combine(AppContext.BaseDirectory, name + ".resw");
        }

        // The <value> of the <data> entry with this name, or an empty string where there is none.
        public string GetString(string resource)
        {
            var data = XDocument.Load(path).Root.Elements("data").FirstOrDefault(d => (string)d.Attribute("name") == resource);
            return (string)data?.Element("value") ?? "";
        }
    }
}
