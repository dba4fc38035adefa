using System;
using System.Windows.Forms;

namespace QuabeNia.Licensing
{
    public static class LicencingValidation
    {
        /// <summary>
        /// Runs start only when check() is true; else tells the user there is no valid licence.
        /// </summary>
        public static void StartIfValid(Action start, Func<bool> check)
        {
            if (check())
            {
                start();
                return;
            }

            MessageBox.Show(Ac.Mui.Localization.GetString("messageNoPermissionsToCreate"), Ac.Mui.Localization.GetString("cCNCExport"),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
