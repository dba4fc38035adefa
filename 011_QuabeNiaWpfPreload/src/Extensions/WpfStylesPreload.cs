namespace QuabeNia.Wpf.Extensions;

public class WpfStylesPreload
{
}
