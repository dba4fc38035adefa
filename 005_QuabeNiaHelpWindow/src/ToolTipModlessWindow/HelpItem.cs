namespace QuabeNia.HelpWindow.ToolTipModlessWindow
{
    public class HelpItem
    {
    }
}
