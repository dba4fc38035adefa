using System.Collections.Generic;
using QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses;

namespace QuabeNia.ElementExtentions.StorageClasses.CNC
{
    /// <summary>
    /// A machine and the commands it is sent.
    /// </summary>
    public class CncConfig
    {
        public const string ScrewCountCode = "SCREW_COUNT";

        public CncType Machine { get; set; }
        public List<CncCommandInfo> CncCommands { get; set; } = new List<CncCommandInfo>();

        /// <summary>
        /// Makes the connection commands count screws.
        /// </summary>
        public void SetCalulateScrews() => CncCommands.FindAll(c => c.Command == CncCommand.Stud1Stud2).ForEach(c => c.CommandCode = ScrewCountCode);
    }
}
