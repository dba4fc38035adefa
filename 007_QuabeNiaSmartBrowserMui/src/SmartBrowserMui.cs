/*
 * Forwards string lookups by code and Windows Forms control localization to Ac.Mui.Localization,
 * passing either this assembly or the calling assembly as the source.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

namespace QuabeNia.SmartBrowser.Mui;


public static class SmartBrowserMui
{
	/// <summary>
	/// conty に含まれる文字列を取得する
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.NoInlining)]
	public static string GetString(string mlCode, string defaultValue = "")
	{
		// このアセンブリ内からのみ呼ばれる
		return Ac.Mui.Localization.GetString(Assembly.GetExecutingAssembly(), mlCode, defaultValue, null, false, false);
	}

	/// <summary>
	/// conty に含まれる文字列を取得する
	/// </summary>
	[MethodImplAttribute(MethodImplOptions.NoInlining)]
	public static string GetString(string name, object[] arguments)
	{
		// NoInlining keeps GetCallingAssembly returning the direct caller's assembly, because
		// inlining this method would shift the reported caller.
		return Ac.Mui.Localization.GetString(Assembly.GetCallingAssembly(), name, arguments, null, null, false, false);
	}

	/// <summary>
	/// 各コントロールのテキストをローカライズする
	/// </summary>
	public static void SetControlsText(System.Windows.Forms.Control container)
	{
		Ac.Mui.Localization.SetControlsText(container);
	}
}
