namespace QuabeNia.GeometryAnalyzer.Models;

public class CutInfo
{
}

public class FaceInfo
{
}
