using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Ac.Mui
{
    /// <summary>
    /// Reads texts from an assembly's MUI resource (a manifest resource named *.MuiResource.resources).
    /// </summary>
    public static class Localization
    {
        private static readonly Dictionary<Assembly, ResourceManager> _managers = new Dictionary<Assembly, ResourceManager>();

        /// <summary>
        /// Two-letter language code of the texts.
        /// </summary>
        public static string Language { get; set; } = "en";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key) => GetString(Assembly.GetCallingAssembly(), key, key, null, false, false);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key, string defaultValue) => GetString(Assembly.GetCallingAssembly(), key, defaultValue, null, false, false);

        /// <summary>
        /// The text of key in the assembly's MUI resource for the culture (Language where null);
        /// defaultValue where the key is missing, or the key itself where no default is given.
        /// </summary>
        public static string GetString(Assembly assembly, string key, string defaultValue, CultureInfo culture, bool ignoreCase, bool throwIfMissing)
        {
            var manager = Manager(assembly);
            if (manager != null)
            {
                manager.IgnoreCase = ignoreCase;
            }

            string text = null;
            try
            {
                text = manager?.GetString(key, culture ?? CultureInfo.GetCultureInfo(Language));
            }
            catch (MissingManifestResourceException) { }

            if (text == null && throwIfMissing)
            {
                throw new KeyNotFoundException("No MUI text for '" + key + "'.");
            }

            return text ?? (string.IsNullOrEmpty(defaultValue) ? key : defaultValue);
        }

        /// <summary>
        /// As the other overload, with the arguments formatted into the text.
        /// </summary>
        public static string GetString(Assembly assembly, string key, object[] arguments, string defaultValue, CultureInfo culture, bool ignoreCase, bool throwIfMissing)
        {
            var text = GetString(assembly, key, defaultValue, culture, ignoreCase, throwIfMissing);
            return arguments == null || arguments.Length == 0 ? text : string.Format(text, arguments);
        }

        /// <summary>
        /// Sets the Text of each control, recursively, whose Name is a key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetControlsText(System.Windows.Forms.Control container) => SetControlsText(Assembly.GetCallingAssembly(), container);

        private static void SetControlsText(Assembly assembly, System.Windows.Forms.Control container)
        {
            foreach (System.Windows.Forms.Control control in container.Controls)
            {
                var text = string.IsNullOrEmpty(control.Name) ? null : GetString(assembly, control.Name, null, null, false, false);
                if (text != null && text != control.Name)
                {
                    control.Text = text;
                }

                SetControlsText(assembly, control);
            }
        }

        private static ResourceManager Manager(Assembly assembly)
        {
            lock (_managers)
            {
                if (!_managers.TryGetValue(assembly, out var manager))
                {
                    var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(".MuiResource.resources"));
                    manager = name == null ? null : new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
                    _managers[assembly] = manager;
                }

                return manager;
            }
        }
    }
}
