using System;
using System.Globalization;

namespace QuabeNia.Utilities.AppDomainUtils
{
    /// <summary>
    /// Keeps the product's language, names and help address in the app domain's data.
    /// </summary>
    public static class ConfigAppDomain
    {
        public const string LanguageKey = "QuabeNia.Language";
        public const string ProductKey = "QuabeNia.Product";
        public const string SubProductKey = "QuabeNia.SubProduct";
        public const string HelpUrlKey = "QuabeNia.HelpUrl";
        public const string ComponentNameKey = "QuabeNia.ComponentName";

        /// <summary>
        /// The UI culture's two-letter language, or the default where that is invariant.
        /// </summary>
        public static string GetDesiredLanguage(string defaultLanguage = "en")
        {
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return string.IsNullOrEmpty(language) || language == CultureInfo.InvariantCulture.TwoLetterISOLanguageName ? defaultLanguage : language;
        }

        public static void InitAppDomain(string language, string product, string subProduct, string helpUrl, string componentName = null)
        {
            AppDomain.CurrentDomain.SetData(LanguageKey, language);
            AppDomain.CurrentDomain.SetData(ProductKey, product);
            AppDomain.CurrentDomain.SetData(SubProductKey, subProduct);
            AppDomain.CurrentDomain.SetData(HelpUrlKey, helpUrl);
            if (componentName != null)
            {
                SetComponentName(componentName);
            }
        }

        public static void SetComponentName(string componentName) => AppDomain.CurrentDomain.SetData(ComponentNameKey, componentName);

        public static string GetComponentName() => GetValue(ComponentNameKey);

        public static string GetValue(string key) => AppDomain.CurrentDomain.GetData(key) as string ?? "";
    }
}
