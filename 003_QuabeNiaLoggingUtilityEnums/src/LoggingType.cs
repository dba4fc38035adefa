/*
 * Lists logging levels, each tagged with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace QuabeNia.LoggingUtility.Enums
{
    public enum LoggingType
    {
        /// <summary>
        /// Empty is value zero, the default.
        /// </summary>
        [Description("EMPTY")]
        Empty,
        [Description("DEBUG")]
        Debug,
        [Description("ERROR")]
        Error,
        [Description("SOFT ERROR")]
        SoftError,
        [Description("HARD ERROR")]
        HardError
    }
}
