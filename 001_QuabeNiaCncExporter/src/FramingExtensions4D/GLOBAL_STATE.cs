namespace QuabeNia.Revit.FramingExtensions4D
{
    public enum FrameHostType
    {
        Wall,
        LogWall,
        TrussLog
    }

    public static class GLOBAL_STATE
    {
        /// <summary>
        /// Which members make a host a frame host: studs, logs or truss logs.
        /// </summary>
        public static FrameHostType FRAME_HOST_TYPE = FrameHostType.Wall;
    }
}
