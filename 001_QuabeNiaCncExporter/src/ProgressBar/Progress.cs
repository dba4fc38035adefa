using System.Drawing;
using System.Windows.Forms;

namespace QuabeNia.ProgressBar
{
    /// <summary>
    /// A modeless window with a title, a status and a comment line.
    /// </summary>
    public static class Progress
    {
        private static Form _form;
        private static Label _status;
        private static Label _comment;

        public static bool IsShown => _form != null && _form.Visible;

        public static void Show(string title, bool topMost, bool showInTaskbar)
        {
            if (_form == null || _form.IsDisposed)
            {
                _form = new Form { Width = 420, Height = 120, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, ControlBox = false };
                _comment = new Label { Dock = DockStyle.Top, Height = 30 };
                _status = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
                _form.Controls.Add(_comment);
                _form.Controls.Add(_status);
            }

            _form.Text = title;
            _form.TopMost = topMost;
            _form.ShowInTaskbar = showInTaskbar;
            _status.Text = "";
            _comment.Text = "";
            _form.Show();
            Application.DoEvents();
        }

        public static void SetStatus(string text) => SetText(_status, text);

        public static void SetComment(string text) => SetText(_comment, text);

        private static void SetText(Label label, string text)
        {
            if (label != null)
            {
                label.Text = text;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Hides the window; dispose also frees it.
        /// </summary>
        public static void Hide(bool dispose)
        {
            if (_form == null)
            {
                return;
            }

            _form.Hide();
            if (dispose)
            {
                _form.Dispose();
                _form = null;
            }
        }
    }

    public static class ProgressUtilities
    {
        public static void Hide(bool dispose) => Progress.Hide(dispose);
    }
}
