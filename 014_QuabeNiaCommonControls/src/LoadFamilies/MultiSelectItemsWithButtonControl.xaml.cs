using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.LoadFamilies
{
    /// <summary>
    /// Interaction logic for MultiSelectItemsWithButtonControl.xaml
    /// </summary>
    public partial class MultiSelectItemsWithButtonControl : UserControl
    {
        public MultiSelectItemsWithButtonControl()
        {
            // Loads the XAML and sets dgPersonalLibrary, which stays null until then.
            InitializeComponent();

            
        }
    }
}
