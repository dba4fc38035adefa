using System;
using System.Linq;
using Autodesk.Revit.UI;

namespace QuabeNia.Revit.MenuBuilder
{
    public static class MenuCreator
    {
        /// <summary>
        /// Creates the tab (the component's tab name where given, else the package's; once), the panel,
        /// its pulldowns with their push buttons and separators, and sets each DropDownButton's CreatedButton.
        /// </summary>
        public static RibbonPanel Create(UIControlledApplication app, Panel panel, string packageTab, string componentTab)
        {
            var tab = string.IsNullOrEmpty(componentTab) ? packageTab : componentTab;
            try
            {
                app.CreateRibbonTab(tab);
            }
            catch (ArgumentException)
            {
                // The tab exists already: another component of the package created it.
            }

            var ribbonPanel = app.CreateRibbonPanel(tab, panel.Text);
            foreach (var dropDown in panel.Items.OfType<DropDownButton>())
            {
                var pulldown = (PulldownButton)ribbonPanel.AddItem(new PulldownButtonData(dropDown.Id, dropDown.Text) { LargeImage = dropDown.LargeImage });
                foreach (var item in dropDown.Items)
                {
                    if (item is Command command)
                    {
                        pulldown.AddPushButton(new PushButtonData(command.Name, command.Text, command.AssemblyPath, command.ClassName) { Image = command.Image });
                    }
                    else if (item is Separator)
                    {
                        pulldown.AddSeparator();
                    }
                }

                dropDown.CreatedButton = pulldown;
            }

            return ribbonPanel;
        }
    }
}
