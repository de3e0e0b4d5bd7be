using System;
using System.Globalization;
using System.Windows.Data;

namespace SydeNex;

/// <summary>
/// Converts radio bool values such that clicking them or binding values to them will cause
/// the same results. You can use Binding.DoNothing to stop the updating of the source value
/// such as removing an incorrect attempt to un-check a radio button.
/// Converts to bool based on parameter.
/// </summary>
public class RadioBoolToIntConverter : IValueConverter
{

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return false;
        }

        // A value that is not an int becomes null and never matches, so the button shows
        // unchecked. For example, parameter "2" checks the button when the bound value is 2.
        var intValue = value as int?;
        return parameter != null && intValue == int.Parse(parameter.ToString());
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture
    )
    {
        // Only a checked button writes its parameter back. Unchecking returns DoNothing, so the
        // source keeps the value written by the newly checked button.
        return value != null && value.Equals(true) ? parameter : Binding.DoNothing;
    }
}
