using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.Filtering.Implementations.RecursiveFilter.View
{
    /// <summary>
    /// Interaction logic for FilterSetUserControl.xaml
    /// </summary>
    public partial class FilterSetUserControl : UserControl
    {
        public FilterSetUserControl()
        {
            // Loads the XAML; must run before the control's content is used.
            InitializeComponent();
        }
    }
}
