/*
 * Declares an empty class with no members or behavior.
 */
namespace QuabeNia.SmartBrowser.Mui;

public class SmartBrowserMuiHack
{

}
