using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuabeNia.CncExporter
{
    /// <summary>
    /// Named text values of a package or component; GetValue is null when the name is absent.
    /// </summary>
    public class Parameters : Dictionary<string, string>
    {
        public string GetValue(string name) => name != null && TryGetValue(name, out var value) ? value : null;

        internal static Parameters Read(XElement owner)
        {
            var parameters = new Parameters();
            foreach (var p in owner.Elements("Parameters").Elements("Parameter"))
            {
                parameters[(string)p.Attribute("Name")] = (string)p.Attribute("Value");
            }

            return parameters;
        }
    }

    public class PackageDefinition
    {
        public string Id { get; set; }
        public int VersionMajor { get; set; }
    }

    public class ComponentDefinition
    {
        public string Id { get; set; }
    }

    public class Component
    {
        public ComponentDefinition Definition { get; set; }
        public string DisplayName { get; set; }
        public Parameters Parameters { get; set; }
    }

    /// <summary>
    /// The package file: id, display name, version, parameters and its components.
    /// </summary>
    public class Package
    {
        public PackageDefinition Definition { get; set; }
        public string DisplayName { get; set; }
        public int VersionMinor { get; set; }
        public int VersionBuild { get; set; }
        public Parameters Parameters { get; set; }
        public List<Component> Components { get; set; }

        public static Package Load(string path)
        {
            var root = XDocument.Load(path).Root;
            return new Package
            {
                Definition = new PackageDefinition { Id = (string)root.Attribute("Id"), VersionMajor = (int)root.Attribute("VersionMajor") },
                DisplayName = (string)root.Attribute("DisplayName"),
                VersionMinor = (int)root.Attribute("VersionMinor"),
                VersionBuild = (int)root.Attribute("VersionBuild"),
                Parameters = Parameters.Read(root),
                Components = root.Elements("Components").Elements("Component").Select(c => new Component
                {
                    Definition = new ComponentDefinition { Id = (string)c.Attribute("Id") },
                    DisplayName = (string)c.Attribute("DisplayName"),
                    Parameters = Parameters.Read(c)
                }).ToList()
            };
        }
    }
}
