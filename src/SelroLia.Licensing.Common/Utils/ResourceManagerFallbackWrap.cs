/*
 * Chains two ResourceManagers so that a name missing from the main one is looked up in the
 * fallback. It can also install such a chain into a generated resources class by reflection.
 * WrapResources finds a manifest resource for an edition-specific base name and wraps it over the
 * class's current manager. It then writes the wrapper into the class's static backing field, so
 * later property reads go through the chain.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SelroLia.Licensing.Common.Utils
{
    public class ResourceManagerFallbackWrap : ResourceManager
    {
        private ResourceManager _main;
        private ResourceManager _fallback;

        public ResourceManagerFallbackWrap(ResourceManager main, ResourceManager fallback)
        {
            _main = main;
            _fallback = fallback;
        }

        public ResourceManager Main
        {
            get => _main;
            set => _main = value;
        }
        public ResourceManager Fallback
        {
            get => _fallback;
            set => _fallback = value;
        }

        public override bool IgnoreCase
        {
            get
            {
                // Reads from Main only; the setter keeps both managers in step so that lookups in
                // either behave alike.
                return Main.IgnoreCase;
            }
            set
            {
                Main.IgnoreCase = value;
                Fallback.IgnoreCase = value;
            }
        }

        /// <summary>
        /// These identity members report Main's values only.
        /// </summary>
        public override string BaseName => Main.BaseName;

        // ReSharper disable once RedundantOverriddenMember
        public override Type ResourceSetType => Main.ResourceSetType;

        public override object GetObject(string name, CultureInfo culture)
        {
            // ReSharper disable once ReplaceNullCheckWithCoalescingExpression
            return Main.GetObject(name, culture) ?? Fallback.GetObject(name, culture);
        }

        public override object GetObject(string name)
        {
            // ReSharper disable once ReplaceNullCheckWithCoalescingExpression
            return Main.GetObject(name) ?? Fallback.GetObject(name);
        }

        public override ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            var main = Main.GetResourceSet(culture, createIfNotExists, tryParents);
            // The fallback's set is loaded with the same arguments but discarded; only Main's set,
            // or null, is returned.
            Fallback.GetResourceSet(culture, createIfNotExists, tryParents);
            // ReSharper disable once ConstantConditionalAccessQualifier
            // ReSharper disable once ConstantNullCoalescingCondition
            return main ?? null;
        }

        /// <summary>
        /// Fallback is used only when Main returns null for the name, and gets the same culture.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            // ReSharper disable once ReplaceNullCheckWithCoalescingExpression
            return Main.GetString(name, culture) ?? Fallback.GetString(name, culture);
        }

        public override string GetString(string name)
        {
            // ReSharper disable once ReplaceNullCheckWithCoalescingExpression
            return Main.GetString(name) ?? Fallback.GetString(name);
        }

        public override void ReleaseAllResources()
        {
            Main.ReleaseAllResources();
            Fallback.ReleaseAllResources();
        }

        public static bool WrapJalratixResources(Type res, string originalLang)
        {
            return WrapResources(res, ".t", originalLang);
        }

        public static bool WrapInCadResources(Type res, string originalLang)
        {
            return WrapResources(res, ".i", originalLang);
        }

        /// <summary>
        /// Returns false and changes nothing if the class has no static ResourceManager property or
        /// resourceMan field, or if no manifest resource starts with the edition base name.
        /// </summary>
        private static bool WrapResources(Type res, string infix, string originalLang)
        {
            if (res.GetProperty(
                    "ResourceManager", 
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) is not { } rmProp)
            {
                return false;
            }

            if (rmProp.GetValue(null) is not ResourceManager { } fallback)
            {
                return false;
            }

            CultureInfo? originalCultureInfo;
            try
            {
                // Чтобы проверить, что язык действительно существует
                originalCultureInfo = new CultureInfo(originalLang);
            }
            catch
            {
                // Может быть "en" (не только "en-US")
                originalCultureInfo = CultureInfo.InvariantCulture; // для "всех" остальных
            }

            // Example: base name "App.Properties.Resources", infix ".t" and language "ru" give
            // "App.Properties.Resources.t.ru". A manifest name such as
            // "App.Properties.Resources.t.ru.resources" matches it case-insensitively.
            var editionBaseName = fallback.BaseName + infix + "." + originalLang;
            ResourceManager? editionManager = null;
            foreach (var resourceName in res.Assembly.GetManifestResourceNames())
            {
                if (resourceName.StartsWith(editionBaseName, StringComparison.OrdinalIgnoreCase))
                {
                    // The edition manager becomes Main and the class's existing manager becomes
                    // Fallback, so strings absent from the edition file still resolve; the first
                    // matching name ends the scan.
                    editionManager = new ResourceManagerFallbackWrap(new(editionBaseName, res.Assembly), fallback);
                    break;
                }
            }

            if (editionManager is null)
            {
                return false;
            }

            if (res.GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic) is not { } rmField)
            {
                return false;
            }

            // Setting the static backing field makes the class's later resource reads use the
            // wrapper.
            rmField.SetValue(null, editionManager);
            return true;
        }
    }
}
