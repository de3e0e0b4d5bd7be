using System;
using System.Globalization;
using System.Windows.Data;
using SydeNex.ViewModels;

namespace SydeNex;

/// <summary>
/// Converts a TrayState value to the corresponding icon URI definition to be displayed in the
/// system tray.
/// </summary>
public class IconConverter : IValueConverter
{
    /// <summary>
    /// Returns the icon path for the given tray state.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        try
        {
            // Only the two update-available states get the critical icon. Every other state, and
            // any value not listed, gets the plain icon.
            return (TrayState)value switch
            {
                TrayState.UpdatesAvailable or TrayState.CriticalUpdatesAvailable
                    => "/Icons/dsa-fullweb-icon-critical.ico",

                TrayState.NoState or TrayState.Downloading or TrayState.Installing
                    or TrayState.RestartRequired or TrayState.UpToDate
                    => "/Icons/dsa-fullweb-icon.ico",

                _ => "/Icons/dsa-fullweb-icon.ico"
            };
        }
        catch
        {
            // A null or non-TrayState value makes the cast throw; the plain icon is shown instead
            // of failing the binding.
            return "/Icons/dsa-fullweb-icon.ico";
        }
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture
    )
    {
        // The icon binding is one-way only.
        throw new NotSupportedException();
    }
}
