namespace QuabeNia.Wpf.Controls;

public class Preload
{
}
