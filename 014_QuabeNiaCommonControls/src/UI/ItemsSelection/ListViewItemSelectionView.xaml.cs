using System.Windows.Controls;

namespace QuabeNia.CommonControls.UI.ItemsSelection;

/// <summary>
///     Interaction logic for ListViewItemSelectionView.xaml
/// </summary>
public partial class ListViewItemSelectionView : UserControl
{
    public ListViewItemSelectionView()
    {
        // Loads the XAML layout; named elements stay null until this runs.
        InitializeComponent();
    }
}
