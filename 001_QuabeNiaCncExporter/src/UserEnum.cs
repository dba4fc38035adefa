/*
 * Export file formats and export kinds; CreateMenu filters truss and wall commands by ExportType.
 */
namespace QuabeNia.CncExporter
{
    public enum ExportFileType
    {
        None = 0,
        ColumnSequence = 1,
        CSV = 2,
    }
    public enum ExportType
    {
        None = 0,
        Truss = 1,
        Wall = 2,
        TrussWall = 3,
        Packs = 4
    }
}
