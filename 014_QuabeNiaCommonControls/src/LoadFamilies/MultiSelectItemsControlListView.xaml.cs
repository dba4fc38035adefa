using System.Windows;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.LoadFamilies
{

    /// <summary>
    /// Interaction logic for MultiSelectItemsControlListView.xaml
    /// </summary>
    public partial class MultiSelectItemsControlListView : UserControl
    {
        public MultiSelectItemsControlListView()
        {
            // Loads the XAML and sets lvProvidedLibraries, which stays null until then.
            InitializeComponent();
        }

       

    }
}
