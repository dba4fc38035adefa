/*
 * Holds one CNC command with its code, length, tolerance and dimension from start or end, and
 * tells listeners through PropertyChanged whenever a property setter runs.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public class CncCommandInfo : INotifyPropertyChanged
    {
        private CncCommand command;
        /// <summary>
        /// Empty for instances made by the parameterless constructor; the other constructor stores
        /// whatever it gets, null included.
        /// </summary>
        private string commandCode = "";
        private double dimensionFromStartEnd;
        private double commandTolerance;
        private double commandLength;

        public CncCommandInfo()
        {

        }
        /// <summary>
        /// Length comes before tolerance here, unlike the property order, so positional callers
        /// must pass them in this order.
        /// </summary>
        public CncCommandInfo(CncCommand command, string commandCode, double dimensionFromStartEnd, double commandLength, double commandTolerance)
        {
            this.command =command;
            this.commandCode = commandCode;
            this.dimensionFromStartEnd = dimensionFromStartEnd;
            this.commandLength = commandLength;
            this.commandTolerance = commandTolerance;
            
        }
        /// <summary>
        /// Setters raise PropertyChanged even when the new value equals the old one.
        /// </summary>
        public CncCommand Command { get => command; set { command = value; OnPropertyChanged(); } }
        public string CommandCode { get => commandCode; set { commandCode = value; OnPropertyChanged(); } }
        public double DimensionFromStartEnd { get => dimensionFromStartEnd; set { dimensionFromStartEnd = value; OnPropertyChanged(); } }
        public double CommandTolerance { get => commandTolerance; set { commandTolerance = value; OnPropertyChanged(); } }
        public double CommandLength { get => commandLength; set { commandLength = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, such as "CommandLength"; nothing
        /// is raised when no handler is attached.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
