using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.HelpWindow
{
    /// <summary>
    /// A panel that holds several children, or one Child in place of them all (content that is no element is
    /// presented).
    /// </summary>
    public class HelpContainer : StackPanel
    {
        public object Child
        {
            get => Children.Count > 0 ? Children[0] : null;
            set
            {
                Children.Clear();
                if (value != null)
                {
                    Children.Add(value as UIElement ?? new ContentPresenter { Content = value });
                }
            }
        }
    }
}
