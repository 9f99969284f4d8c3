/*
 * Turns an integer day count into display text for Avalonia bindings. The converter parameter
 * picks the output. "Rest" gives a Russian word and empty text in other cultures. "OneWord" gives
 * the day noun in its right plural form. "Rest2" gives the same noun in Russian and a whole
 * formatted phrase elsewhere. With no parameter, or an unknown one, it returns the number itself.
 * The conversion is one-way.
 */
using System;
using System.Globalization;

using Avalonia.Data.Converters;

using SelroLia.Licensing.Common.Contracts;
using SelroLia.Licensing.Properties;

namespace SelroLia.Licensing.Converters;

public class DaysConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // A null value yields UnsetValue, so the binding treats the result as having no value
        // instead of showing text.
        if (value == null)
        {
            return Avalonia.AvaloniaProperty.UnsetValue;
        }

        // The unboxing cast only accepts a boxed int; a long or string value throws
        // InvalidCastException.
        int days = (int)value;
        // Zero and negative counts are shown as 1, so 0 or -3 both take the singular form.
        if (days < 1)
        {
            days = 1;
        }

        // The last digit chooses the Russian form: 21 gives the singular, 23 the second form and
        // 25 the plural.
        int lastDigit = days % 10;
        // Only Russian gets a word here; every other culture falls through to the empty string
        // below.
        if (parameter != null && parameter.ToString() == "Rest")
        {
            var cultureName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (cultureName == "ru")
            {
                if (days == 1)
                {
                    return "Остался";
                }

                // Counts whose last two digits are 11 to 19 always take the plural form. For
                // example, 112 % 100 = 12 goes to the plural, even though its last digit 2 would
                // otherwise choose the second form.
                if (days % 100 is > 10 and < 20)
                {
                    return "Осталось";
                }

                switch (lastDigit)
                {
                    case 1:
                        return "Остался";
                    case >= 2 and <= 4:
                        return "Осталось";
                    default:
                        return "Осталось";
                }
            }

            return string.Empty;
        }

        if (parameter != null && parameter.ToString() == "OneWord")
        {
            var cultureName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (cultureName == "ru")
            {
                if (days == 1)
                {
                    return Resources.Day;
                }

                if (days % 100 is > 10 and < 20)
                {
                    return Resources.Days;
                }

                switch (lastDigit)
                {
                    case 1:
                        return Resources.Day;
                    case >= 2 and <= 4:
                        return Resources.Days2;
                    default:
                        return Resources.Days;
                }
            }
            else
            {
                if (days == 1)
                {
                    return Resources.Day;
                }

                return Resources.Days;
            }
        }

        if (parameter != null && parameter.ToString() == "Rest2")
        {
            var cultureName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (cultureName == "ru")
            {
                if (days == 1)
                {
                    return Resources.Day;
                }

                if (days % 100 is > 10 and < 20)
                {
                    return Resources.Days;
                }

                switch (lastDigit)
                {
                    case 1:
                        return Resources.Day;
                    case >= 2 and <= 4:
                        return Resources.Days2;
                    default:
                        return Resources.Days;
                }
            }
            else
            {
                if (days == 1)
                {
                    return Resources.DayLeft;
                }

                // The count is passed as argument 0 to the DaysLeft resource, so that format
                // string carries its own placeholder.
                return string.Format(Resources.DaysLeft, days);
            }
        }

        // Without a recognised parameter, the clamped count is returned as text, so 0 becomes "1".
        return days.ToString();
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException($"{nameof(DaysConverter)}");
}
