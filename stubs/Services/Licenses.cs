// Stand-in for the licence server, which cannot be had here: it always refuses.
namespace QuabeNia.Licensing
{
    public static class Licenses
    {
        public static bool CheckForCncExporterLicense() => false;
    }
}
