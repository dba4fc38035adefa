using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.Filtering.Implementations.RecursiveFilter.View
{

    /// <summary>
    /// Interaction logic for FilterRuleUserControl.xaml
    /// </summary>
    public partial class FilterRuleUserControl : UserControl
    {
        public FilterRuleUserControl()
        {
            // Loads the XAML and sets cbSearchBy, cbFilterCriterias and tbSearch, null until then.
            InitializeComponent();
        }


    }
}
