using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.Filtering.Implementations.RecursiveFilter.View
{
    /// <summary>
    /// Interaction logic for FilterSetUserControlFixedSize.xaml
    /// </summary>
    public partial class FilterSetUserControlFixedSize : UserControl
    {
        public FilterSetUserControlFixedSize()
        {
            // Loads the XAML; must run before the control's content is used.
            InitializeComponent();
        }
    }
}
