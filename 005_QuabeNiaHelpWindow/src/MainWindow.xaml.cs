/*
 * Sets up a frameless help window: it restores its saved size and, when the stored "NewVersion"
 * entry differs from the running version, applies colors from Help.json and builds a help
 * FlowDocument from Help.xaml. Both files are read from the desktop folder for the AutoCAD
 * version. It then checks a remote Help.json for a newer version and offers to open its download
 * link. The window size and each panel's open/closed flag live in the shared Configuration
 * dictionary under this process's name. Mouse handlers move the window, close panels, and stack or
 * unstack the help control.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using QuabeNia.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// ReSharper disable ExceptionNotDocumented

namespace QuabeNia.HelpWindow
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // Runs on every resize and stores the size as "Width Height", the form OnInitialized
            // reads back.
            Configuration.Current.DictionarySet(ProcessName, "WindowSize", $"{Width} {Height}");

            base.OnRenderSizeChanged(sizeInfo);
        }

        private void NavigationHandler(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link through explorer; setting Handled keeps the hyperlink from navigating
            // inside the window.
            Process.Start("explorer", e.Uri.ToString());
            e.Handled = true;
        }

        protected override sealed void OnInitialized(EventArgs e)
        {
            // With no saved size the default "400 800" gives Width 400 and Height 800; a saved
            // "640 900" gives 640 and 900.
            Width = (Configuration.Current.DictionaryGet(ProcessName, "WindowSize") ?? "400 800").Split(' ')[0].ToDouble();
            Height = (Configuration.Current.DictionaryGet(ProcessName, "WindowSize") ?? "400 800").Split(' ')[1].ToDouble();

            base.OnInitialized(e);
            
            // A missing entry compares as "", so colors and help load unless the stored value
            // equals the app version.
            if ((Configuration.Current.DictionaryGet(ProcessName, "NewVersion") ?? "") != Configuration.AppVersion)
            {
                try
                {
                    var converter = new System.Windows.Media.BrushConverter();

                    var documentPath = $@"{Configuration.DesktopPath}{Configuration.AutoCADVersion}\Help.json";
                    if (File.Exists(documentPath))
                        using (var reader = new JsonTextReader(File.OpenText(documentPath)))
                        {
                            var helpSettings = JObject.Load(reader);

                            if (helpSettings["Colors"] != null)
                            {
                                var colors = (JObject)helpSettings["Colors"];

                                if (colors != null)
                                    foreach (var color in colors)
                                        if (color.Value is not null)
                                            Resources[color.Key] = converter.ConvertFrom(Configuration.Current.ParseWords(color.Value.ToString())) ?? converter.ConvertFrom("#000000");
                                        else
                                            Resources[color.Key] = converter.ConvertFrom("#000000");
                            }

                            // Reads the "Foreground" resource that may have just been replaced, so
                            // this must run after the color loop.
                            ColorsText.Foreground = (System.Windows.Media.Brush)Resources["Foreground"];
                        }
                }
                catch (Exception ex)
                {
                    Configuration.Current.Fail("Failed to apply colors.", ex);
                }

                try
                {
                    var documentPath = $@"{Configuration.DesktopPath}{Configuration.AutoCADVersion}\Help.xaml";
                    if (File.Exists(documentPath))
                    {
                        var flowDocumentReader = new FlowDocumentReader();

                        var text = File.ReadAllText(documentPath);

                        text = $"{text.Substring(0, text.IndexOf("<FlowDocument", StringComparison.OrdinalIgnoreCase))}{text.Substring(text.IndexOf("<FlowDocument", StringComparison.OrdinalIgnoreCase))}";
                        // For each {...} span that Valids finds, the first occurrence is replaced
                        // by "<TextBlock", and ReplacesValids then runs ParseWords over the
                        // remaining {...} spans.
                        foreach (var placeholder in text.Valids("{", "}"))
                            text = ($"{text.Substring(0, text.IndexOf(placeholder, StringComparison.OrdinalIgnoreCase))}<TextBlock" +
                                    $"{text.Substring(text.IndexOf(placeholder, StringComparison.OrdinalIgnoreCase) + placeholder.Length)}").ReplacesValids("{", "}", Configuration.Current.ParseWords);

                        // Spans still found after a ParseWords pass are replaced by
                        // "</TextBlock>", closing the elements opened above.
                        foreach (var placeholder in Configuration.Current.ParseWords(text).Valids("{", "}"))
                            text = $"{text.Substring(0, text.IndexOf(placeholder, StringComparison.OrdinalIgnoreCase))}</TextBlock>{text.Substring(text.IndexOf(placeholder, StringComparison.OrdinalIgnoreCase) + placeholder.Length)}";

                        // If the parsed root is not a FlowDocument, the throw is caught below and
                        // reported as a help failure.
                        flowDocumentReader.Document = System.Windows.Markup.XamlReader.Load(new MemoryStream(Configuration.Current.UTF8.GetBytes(text))) as FlowDocument ?? throw new InvalidOperationException();
                        flowDocumentReader.ViewingMode = FlowDocumentReaderViewingMode.Scroll;

                        Container.Child = flowDocumentReader;
                    }
                }
                catch (Exception ex)
                {
                    Configuration.Current.Fail("Failed to apply help.", ex);
                }
            }

            // The update check runs even when the local colors and help were skipped.
            try
            {
                using var webClient = new WebClient();
                // These three headers ask servers and proxies not to serve a cached Help.json, so
                // a new version is seen at once.
                webClient.Headers.Add("Cache-Control", "no-cache, no-store, must-revalidate");
                webClient.Headers.Add("Pragma", "no-cache");
                webClient.Headers.Add("Expires", "0");
                
                var help = JsonConvert.DeserializeObject<Help?>(webClient.DownloadString($"{Configuration.AssemblyUrl}Help.json"));

                // A null response or a missing version counts as the current version, so no prompt
                // appears.
                if ((help?.Version ?? Configuration.AppVersion) == Configuration.AppVersion)
                    return;

                if (MessageBox.Show($"New version {help?.Version} is available.\nDo you want to download?", "New version", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    var url = help?.Url.Replace("\\", "/");
                    // Backslashes become slashes first; only absolute http or https links are
                    // opened.
                    if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp))
                        Process.Start("explorer", uri.AbsoluteUri);
                }
            }
            catch (Exception ex)
            {
                Configuration.Current.Fail("Failed to check help.", ex);
            }
        }

        private void Drag(object sender, MouseButtonEventArgs e) => DragMove();

        private void Terminate(object sender, MouseButtonEventArgs e)
        {
            // Records the clicked control as closed under its own name, the key the close check
            // below reads.
            Configuration.Current.DictionarySet(ProcessName, ((System.Windows.Controls.Control)sender).Name, "False");
            ((System.Windows.Controls.Control)sender).Visibility = System.Windows.Visibility.Collapsed;

            // When nothing is left in the container, the help source is put back and its flag is
            // set to "True".
            if (Container.Children.Count == 0)
            {
                Container.Child = HelpWindowControl.Source;
                Configuration.Current.DictionarySet(ProcessName, nameof(HelpWindow), "True");
            }

            // The window closes only once both the help and colors panels are flagged "False".
            if (Configuration.Current.DictionaryGet(ProcessName, nameof(HelpWindow)) == "False" && Configuration.Current.DictionaryGet(ProcessName, nameof(ColorsWindow)) == "False")
                Close();
        }

        private void ToTop(object sender, object e)
        {
            // The close button appears only if something was already in the container before the
            // help control is added.
            if (Container.Children.Count > 0)
                TerminateWindow.Visibility = System.Windows.Visibility.Visible;
            Container.Children.Add(HelpWindowControl);
        }

        private void ToBack(object sender, object e)
        {
            TerminateWindow.Visibility = System.Windows.Visibility.Collapsed;
            Container.Children.Remove(HelpWindowControl);
        }

        private void ColorsScroll(object sender, MouseWheelEventArgs e)
        {
            // Moving the wheel up by one 120-unit notch lowers the offset by 120 × 41.4 = 4968;
            // Handled stops the scroll from bubbling up.
            ColorsViewer.ScrollToVerticalOffset(ColorsViewer.VerticalOffset - (e.Delta * 41.4));
            e.Handled = true;
        }
    }
}
