/*
 * Creates and discards one instance of each of eight types, so their assemblies load and their
 * constructors run when Load is called.
 */
namespace QuabeNia.Wpf.Preload;

public static class Preloader
{
    public static void Load()
    {
        // No instance is kept, and the constructors run in the order written.
        new QuabeNia.Wpf.Extensions.WpfStylesPreload();
        new QuabeNia.Wpf.Styles.WpfStylesPreload();
        new QuabeNia.Wpf.Controls.Preload();
        new QuabeNia.Wpf.Common.Preload();
        new Ac.WpfControls.IntegerUpDown();
        new QuabeNia.TreeListViewControl.TreeListViewCustom.TextChangedBehavior();
        new QuabeNia.HelpWindow.ToolTipModlessWindow.HelpItem();
        new QuabeNia.Microsoft.Xaml.Behaviors.Media.PlaySoundAction();
    }
}
