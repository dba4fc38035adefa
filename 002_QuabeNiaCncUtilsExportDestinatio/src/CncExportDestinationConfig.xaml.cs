/*
 * Code-behind for a XAML-defined view whose constructor only loads its markup.
 */
using Ac.Mui;
using System.Windows;
using System.Windows.Forms;
using Application = Autodesk.Revit.ApplicationServices.Application;
using TextBox = System.Windows.Controls.TextBox;

namespace QuabeNia.CncUtils.ExportDestination.View;

/// <summary>
/// Xaml演出側
/// </summary>
public partial class CncExportDestinationConfig
{
    #region 生成時処理
    /// <summary>
    /// Xaml生成時の処理郡
    /// </summary>
    public CncExportDestinationConfig()
    {
        // Builds the controls declared in XAML, so named elements stay null until this call
        // returns.
        InitializeComponent();
    }
    #endregion
}
