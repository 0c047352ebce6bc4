/*
 * Supplies the text of a pie chart legend entry from the TextBlock it is bound to, whose Tag is
 * the data item. It walks up to the ListBoxItem, then its ItemsControl and then the enclosing
 * PieLegend. It then returns the item's value for the property named by the legend's
 * PlottedProperty.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using BradaTo.Controls;
using System.Windows.Media;
using BradaTo.Controls.PieChart;

namespace BradaTo.Converters
{
    [ValueConversion( typeof( object ), typeof( string ) )]
    class PieChartLegendConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            TextBlock text = ( TextBlock )value;
            Object oDataItem = text.Tag;
            DependencyObject parent = Helper.findElementOfTypeUp( ( Visual )value, typeof( ListBoxItem ) );
            ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer( parent );
            PieLegend legend = ( PieLegend )Helper.findElementOfTypeUp( itemsControl, typeof( PieLegend ) );
            // Lookup is by property name at run time, so the name in PlottedProperty must exist on
            // the item's type. Otherwise the indexer yields null and GetValue cannot be called on
            // it.
            System.ComponentModel.PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties( oDataItem );
            Object pointValue = properties[ legend.PlottedProperty ].GetValue( oDataItem );
            return pointValue;
        }

        public object ConvertBack(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
