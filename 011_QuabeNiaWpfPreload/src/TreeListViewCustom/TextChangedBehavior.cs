namespace QuabeNia.TreeListViewControl.TreeListViewCustom;

public class TextChangedBehavior
{
}
