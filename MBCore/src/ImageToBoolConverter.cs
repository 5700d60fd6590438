/*
 * Turns a bool binding value into one of two embedded JPEG icons: the false icon for false and the
 * true icon for true. Converting back is not supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bridenex
{
    public class ImageToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed bool, because the unboxing cast throws on null or on any other
            // type.
            var ok = (bool)value;
            if (!ok)
                return ImageSource.FromResource("Bridenex.MBoss.Images.iconFalse.jpg");

            return ImageSource.FromResource("Bridenex.MBoss.Images.iconTrue.jpg");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
