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
        Parameter? parameter1;
        if (parameter == null)
            parameter1 = Parameter.Normal;
        else
        {
            Enum.TryParse(typeof(Parameter), parameter.ToString(), true, out var val);
            if (val != null)
                parameter1 = (Parameter)val;
            else
                parameter1 = Parameter.Normal;
        }
        bool flag;
        if (value is int && (int)value == 0)
            flag = false;
        else
            flag = !(value is Array) ? value != null : ((Array)value).Length != 0;
        bool parameter2 = flag;
        Parameter? nullable = parameter1;
        Parameter parameter3 = Parameter.Normal;
        return parameter2 == (nullable.GetValueOrDefault() == parameter3 & nullable.HasValue);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException("CountToVisibilityConverter");
    }
}
