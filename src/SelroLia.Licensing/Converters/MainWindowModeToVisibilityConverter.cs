/*
 * Decides whether a view element shows for the current main window mode. The parameter names a
 * mode, parsed case-insensitively, and a null or unparseable parameter falls back to Default. The
 * result is true only when the bound mode equals that mode and the mode is not on a static hidden
 * list. That list is shared by every instance, so a registration changes later conversions
 * everywhere.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Avalonia.Data.Converters;

using SelroLia.Licensing.Common.Contracts;

namespace SelroLia.Licensing.Converters;

public class MainWindowModeToVisibilityConverter : IValueConverter
{
    private static readonly List<MainWindowMode> _hiddenModes = new();

    /// <summary>
    /// A mode is added only once. Conversions already done are not re-evaluated until their binding
    /// converts again.
    /// </summary>
    public static void AddHiddenVisibilityMode(MainWindowMode mode)
    {
        if (!_hiddenModes.Contains(mode))
        {
            _hiddenModes.Add(mode);
        }
    }

    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        Enum.TryParse(typeof(MainWindowMode), parameter?.ToString(), true, out object? result);
        MainWindowMode matchMode = result != null ? (MainWindowMode)result : MainWindowMode.Default;

        // A null mode never matches, and a mode registered as hidden is never visible.
        if (value != null && (MainWindowMode)value == matchMode && !_hiddenModes.Contains(matchMode))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The converter is one-way; binding visibility back to a mode throws.
    /// </summary>
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(MainWindowModeToVisibilityConverter)}");
}
