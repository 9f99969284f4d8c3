/*
 * Turns a value into a bool for binding: true when it holds something, or the reverse when the
 * parameter names Inverted.
 */
using System;
using System.Globalization;
using Avalonia.Data;
using Avalonia.Data.Converters;

namespace SelroLia.Licensing.Converters;

public class CountToVisibilityConverter : IValueConverter
{
    public enum Parameter
    {
        Normal,
        Inverted
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Parameter mode;
        if (parameter == null)
            mode = Parameter.Normal;
        else
        {
            // Parsing ignores case; text naming no member leaves val null, so the mode falls back
            // to Normal.
            Enum.TryParse(typeof(Parameter), parameter.ToString(), true, out var val);
            if (val != null)
                mode = (Parameter)val;
            else
                mode = Parameter.Normal;
        }
        bool hasItems;
        // Only an int zero, an empty array or null count as empty; any other value, even an empty
        // string, counts as having items.
        if (value is int count && count == 0)
            hasItems = false;
        else
            hasItems = value is not Array array ? value != null : array.Length != 0;
        // Example: value 0 with Inverted gives false == false, so true.
        return hasItems == (mode == Parameter.Normal);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException("CountToVisibilityConverter");
    }
}
