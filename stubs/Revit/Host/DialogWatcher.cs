// Part of the host's stand-in: as the host does when it replays a journal, every modal dialog a command
// opens is reported (its caption and the texts of its controls) and closed after a short while. Mono's
// message box draws its text itself, so that text is read from the box's own field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RevitHost
{
    public class DialogWatcher : IDisposable
    {
        private readonly Timer _timer;
        private readonly Action<string> _report;
        /// <summary>Each dialog seen: its caption, then its texts, one a line.</summary>
        public List<string> Dialogs { get; } = new List<string>();

        public DialogWatcher(Action<string> report = null, int delayMilliseconds = 500)
        {
            _report = report ?? (_ => { });
            _timer = new Timer { Interval = delayMilliseconds };
            _timer.Tick += (s, e) => CloseDialogs();
            _timer.Start();
        }

        private void CloseDialogs()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                var texts = Texts(form).ToList();
                if (form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) is string text)
                {
                    texts.Add(text);
                }

                Dialogs.Add(string.Join("\n", new[] { form.Text }.Concat(texts)));
                _report("Dialog '" + form.Text + "'" + string.Concat(texts.Select(t => Environment.NewLine + "  | " + t.Replace("\n", "\n  | "))));
                form.Close();
            }
        }

        private static IEnumerable<string> Texts(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => (c is TextBox || c is Label) && c.Text != "" ? new[] { c.Text } : Texts(c));

        public void Dispose() => _timer.Dispose();
    }
}
