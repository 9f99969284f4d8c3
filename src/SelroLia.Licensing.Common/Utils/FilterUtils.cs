/*
 * Turns filter strings such as "Key files|*.v2c;*.c2v" into pairs of a description and a list of
 * extensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelroLia.Licensing.Common.Utils
{
    public class FilterUtils
    {
        public static List<(string Description, List<string> Extensions)> ParseFileFilters(IEnumerable<string> fileTypeFilters)
        {
            var result = new List<(string Description, List<string> Extensions)>();

            foreach (var item in fileTypeFilters)
            {
                if (!string.IsNullOrWhiteSpace(item))
                {
                    // Only entries with exactly one '|' are kept; others, and blank ones, are
                    // skipped without error. Empty extension segments are dropped, so
                    // "Keys|;*.v2c;" gives ["*.v2c"].
                    var parts = item.Split('|');

                    if (parts.Length == 2)
                    {
                        var description = parts[0];
                        var extensions = parts[1].Split(';', StringSplitOptions.RemoveEmptyEntries).ToList();

                        result.Add((description, extensions));
                    }
                }
            }

            return result;
        }

    }
}
