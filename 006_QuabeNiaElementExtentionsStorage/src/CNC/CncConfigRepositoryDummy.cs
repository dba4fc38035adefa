using QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses;

namespace QuabeNia.ElementExtentions.StorageClasses.CNC
{
    /// <summary>
    /// Each machine's default commands, given in code (lengths in mm).
    /// </summary>
    public static class CncConfigRepositoryDummy
    {
        public static CncConfig GetCncConfig(CncType cncType)
        {
            switch (cncType)
            {
                case CncType.Howick:
                    return CreateDefaultCNCCommandHowick(true);
                case CncType.Metroll:
                    return Create(CncType.Metroll, true, new CncCommandInfo(CncCommand.Stud1Stud2, "SCREW", 15, 0, 1));
                case CncType.SimpleLogWall:
                    return Create(CncType.SimpleLogWall, true, new CncCommandInfo(CncCommand.LogNotch, "NOTCH", 0, 0, 1));
                default:
                    return Create(cncType, false);
            }
        }

        /// <summary>
        /// Howick's config; with its default commands when withCommands is true, else with none.
        /// </summary>
        public static CncConfig CreateDefaultCNCCommandHowick(bool withCommands) =>
            Create(CncType.Howick, withCommands, new CncCommandInfo(CncCommand.Stud1Stud2, "DIMPLE", 10, 0, 1));

        private static CncConfig Create(CncType machine, bool withCommands, params CncCommandInfo[] commands)
        {
            var config = new CncConfig { Machine = machine };
            if (withCommands)
            {
                config.CncCommands.AddRange(commands);
            }

            return config;
        }
    }
}
