/*
 * Turns any bound value into text, using the binding's ConverterParameter as a composite format
 * string when one is given.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace BradaTo.Converters
{
    [ValueConversion( typeof( object ), typeof( string ) )]
    public class FormattingConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            string format  = parameter as string ;
            // For example, parameter "{0:N2}" with value 1234.5 under en-US gives "1,234.50".
            // Without a string parameter the value's own ToString is used, so the value must not
            // be null.
            if ( format != null )
                return string.Format( culture, format, value );

            return value.ToString( );
        }

        public object ConvertBack(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
