using System.Collections.Generic;
using Autodesk.Revit.DB;
using QuabeNia.ElementUtils;
using QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;

namespace QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses
{
    public class FrameHost
    {
        public Element DirectFrameHost { get; set; }
    }

    public class DefaultCommonFramingSettings
    {
        public Config.ConfigurationType ConfigType { get; set; } = Config.ConfigurationType.Frame;
    }

    public class DefaultFrameInfo
    {
        public DefaultCommonFramingSettings DefaultCommonFramingSettings { get; set; } = new DefaultCommonFramingSettings();
    }

    /// <summary>
    /// A whole frame: the members that its host hosts.
    /// </summary>
    public class TotalFrame
    {
        public TotalFrame(Element host) { Host = host; }
        public Element Host { get; }
        public DefaultFrameInfo DefaultFrameInfo { get; set; } = new DefaultFrameInfo();

        public List<FamilyInstance> GetAllFrameBeams(Document doc) => CollectorUtils.GetHostedFamilyInstances(doc.GetElement(Host.Id));
    }

    public class WallAndFrames
    {
        public WallAndFrames(Element host)
        {
            FrameHost = new FrameHost { DirectFrameHost = host };
            Frames = new List<TotalFrame> { new TotalFrame(host) };
        }

        public FrameHost FrameHost { get; set; }
        public List<TotalFrame> Frames { get; set; }
    }
}
