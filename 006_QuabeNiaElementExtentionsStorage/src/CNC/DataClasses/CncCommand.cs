namespace QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public enum CncCommand
    {
        /// <summary>A member-to-member connection.</summary>
        Stud1Stud2,
        /// <summary>A notch where another log crosses a log.</summary>
        LogNotch
    }
}
