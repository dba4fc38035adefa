using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.Filtering.Implementations.RecursiveFilter.View
{
    /// <summary>
    /// Interaction logic for FilterSetUserControlAutoSize.xaml
    /// </summary>
    public partial class FilterSetUserControlAutoSize : UserControl
    {
        public FilterSetUserControlAutoSize()
        {
            // Loads the XAML; must run before the control's content is used.
            InitializeComponent();
        }
    }
}
