namespace QuabeNia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    public class Config
    {
        public enum ConfigurationType
        {
            Frame
        }
    }
}
