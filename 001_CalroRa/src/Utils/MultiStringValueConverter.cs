using System;
using System.Globalization;
using CalroRa.Helpers;
using Xamarin.Forms;

namespace CalroRa.Utils
{
    /// <summary>
    /// Shows a value after its label: the ConverterParameter is a label key, so Qty and 5 give
    /// "Qty: 5" in the current language. One way only.
    /// </summary>
    public class MultiStringValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return AppHelper.getCurLngLbl(parameter as string) + ": " + value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
