/*
 * Wraps a culture for display, upper-casing the first letter of its native name; NativeName must
 * be non-empty.
 */
using System.Globalization;

namespace SelroLia.Licensing.Common.Helper;

public record CultureItem(CultureInfo Culture)
{
    public string DisplayName => $"{char.ToUpper(Culture.NativeName[0])}{Culture.NativeName[1..]}";
    public string Name => Culture.Name;
}
