/*
 * WPF user control code-behind whose only logic is loading its XAML-declared content.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace QuabeNia.CommonControls.UI.ItemsSelection
{
    public partial class SimpleMultiSelectionUserControl : UserControl
    {

        public SimpleMultiSelectionUserControl()
        {
            // Builds the elements declared in the XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
