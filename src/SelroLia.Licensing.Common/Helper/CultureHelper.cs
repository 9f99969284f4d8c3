/*
 * Builds the list of cultures the UI can offer: every named culture with resources in this
 * library's or the caller's ResourceManager, plus zh-Hans and ru-RU, reduced to one culture per
 * language and sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using SelroLia.Licensing.Common.Properties;

namespace SelroLia.Licensing.Common.Helper;

public static class CultureHelper
{
    public static List<CultureInfo> GetAvailableCultures(ResourceManager appResources)
    {
        CultureInfo[] allCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

        var supportedResourceManagers = new[] { Resources.ResourceManager, appResources };

        var filteredCultures = new List<CultureInfo>();
        foreach (var resourceManager in supportedResourceManagers)
            foreach (var culture in allCultures)
                if (!string.IsNullOrEmpty(culture.Name))
                    try
                    {
                        // zh-Hans is added without a resource lookup, once per manager; the
                        // grouping below merges the copies.
                        if (culture.Name == "zh-Hans")
                            filteredCultures.Add(culture);

                        else if (resourceManager.GetResourceSet(culture, true, false) is not null)
                            filteredCultures.Add(culture);
                    }
                    catch { }

        // Within each two-letter language a specific culture beats a neutral one, so en and en-US
        // yield en-US.
        var result = filteredCultures
            .GroupBy(c => c.TwoLetterISOLanguageName)
            .Select(g => g.FirstOrDefault(x => x.Name.Contains('-')) ?? g.First())
            .ToList();

        if (!result.Any(c => c.Name.Equals("ru-RU", StringComparison.OrdinalIgnoreCase)))
        {
            result.Add(new CultureInfo("ru-RU"));
        }

        return [.. result.OrderBy(c => c.Name)];
    }
}
