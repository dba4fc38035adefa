using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeNia.CncExporter;
using QuabeNia.Utilities.AppDomainUtils;

namespace QuabeNia.CommonControls.About
{
    /// <summary>
    /// The About dialog: product and sub-product, package, versions, component id and the changes text.
    /// </summary>
    public class FormAbout : Form
    {
        private FormAbout(string info)
        {
            Text = "About";
            ClientSize = new Size(460, 300);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new TextBox { Name = "textInfo", Text = info, Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical });
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public static string AboutText(Version installed, Package package, string componentId, string changes) => string.Join(Environment.NewLine,
            ConfigAppDomain.GetValue(ConfigAppDomain.ProductKey) + " " + ConfigAppDomain.GetValue(ConfigAppDomain.SubProductKey),
            "Package: " + package.DisplayName + " " + package.Definition.VersionMajor + "." + package.VersionMinor + "." + package.VersionBuild,
            "Installed: " + installed,
            "Component: " + componentId,
            "",
            changes);

        public static void ShowAboutInfo(Version installed, Package package, string componentId, string changes)
        {
            using (var form = new FormAbout(AboutText(installed, package, componentId, changes)))
            {
                form.ShowDialog();
            }
        }
    }
}
