namespace QuabeNia.Wpf.Common;

public class Preload
{
}
