namespace QuabeNia.ElementExtentions.StorageClasses.CNC.DataClasses
{
    public enum CncType
    {
        Howick,
        Metroll,
        SimpleLogWall,
        TRUSS_NAD,
        WALL_NAD,
        LogHouse,
        Truss,
        BilliusMetrollHowick,
        BilliusMetrollMetroll
    }
}
