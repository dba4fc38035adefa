using System.Windows.Forms;
using QuabeNia.Utilities.AppDomainUtils;

namespace QuabeNia.Utilities
{
    public static class MessageBoxUtilities
    {
        /// <summary>
        /// A message captioned with the component name.
        /// </summary>
        public static DialogResult ShowMessage1(string text, MessageBoxIcon icon) =>
            MessageBox.Show(text, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, icon);
    }
}
