using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace RalvoNia
{
    /// <summary>
    /// Shown (Visible) for a true value, else the converter's hidden state.
    /// </summary>
    public abstract class BoolToVisibilityConverterBase : IValueConverter
    {
        protected abstract Visibility HiddenState { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool && (bool)value) ? Visibility.Visible : HiddenState;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is Visibility && (Visibility)value == Visibility.Visible;
        }
    }

    /// <summary>
    /// Any value but null, false or an empty string is shown.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool shown = value != null && !(value is bool && !(bool)value) && !(value is string && ((string)value).Length == 0);
            return shown ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class BoolVisibilityConverter : BoolToVisibilityConverterBase
    {
        protected override Visibility HiddenState { get { return Visibility.Collapsed; } }
    }

    /// <summary>
    /// A device's visibility (shown in Windows) to whether its item is shown.
    /// </summary>
    public class DeviceVisibilityConverter : BoolToVisibilityConverterBase
    {
        protected override Visibility HiddenState { get { return Visibility.Collapsed; } }
    }

    /// <summary>
    /// Whether a device is the default device to whether its default mark is shown; the mark
    /// keeps its place when hidden.
    /// </summary>
    public class DefaultDeviceVisibilityConverter : BoolToVisibilityConverterBase
    {
        protected override Visibility HiddenState { get { return Visibility.Hidden; } }
    }

    /// <summary>
    /// Whether a device is the default communications device to whether its mark is shown.
    /// </summary>
    public class DefaultCommunicatorVisibilityConverter : BoolToVisibilityConverterBase
    {
        protected override Visibility HiddenState { get { return Visibility.Hidden; } }
    }

    /// <summary>
    /// Whether a device is the default device to the weight of its name: bold for the default.
    /// </summary>
    public class DefaultDeviceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool && (bool)value) ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is FontWeight && (FontWeight)value == FontWeights.Bold;
        }
    }

    /// <summary>
    /// Whether a device is the default communications device to the style of its name: italic.
    /// </summary>
    public class DefaultCommunicatorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool && (bool)value) ? FontStyles.Italic : FontStyles.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is FontStyle && (FontStyle)value == FontStyles.Italic;
        }
    }

    public class BoolReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }

    /// <summary>
    /// A "make default" item is enabled only for a device that is not the default yet.
    /// </summary>
    public class DefaultDeviceItemEnableConverter : BoolReverseConverter
    {
    }

    /// <summary>
    /// A device's visibility to whether its controls are enabled.
    /// </summary>
    public class DeviceEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value;
        }
    }

    /// <summary>
    /// A master volume level (0 to 1) to a slider position (0 to 100), and back.
    /// </summary>
    public class VolumeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * 100.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (float)(System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / 100.0);
        }
    }

    /// <summary>
    /// A path number to whether the parts of the second path are shown.
    /// </summary>
    public class Path2VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value != null && System.Convert.ToInt32(value, CultureInfo.InvariantCulture) == 2) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A microphone's boost levels (a list, or their count) to whether the boost control is
    /// shown: only when there is a level to choose.
    /// </summary>
    public class BoostVisibilityConverter : IValueConverter
    {
        internal static bool HasBoost(object value)
        {
            ICollection levels = value as ICollection;
            if (levels != null)
                return levels.Count > 0;
            return value != null && System.Convert.ToInt32(value, CultureInfo.InvariantCulture) > 0;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return HasBoost(value) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A microphone's boost levels to whether the boost control is enabled.
    /// </summary>
    public class BoostEnableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return BoostVisibilityConverter.HasBoost(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A number to a radio button's check: checked when the number is the button's parameter;
    /// checking a button gives its parameter back.
    /// </summary>
    public class RadioBoolToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter != null && System.Convert.ToInt32(value, CultureInfo.InvariantCulture) == System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is bool && (bool)value) ? System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture) : Binding.DoNothing;
        }
    }
}
