/*
 * Supplies the text of a line chart legend entry from the bound TextBlock, whose Tag holds the
 * data item. It climbs to the ListBoxItem, then its ItemsControl and then the enclosing
 * LineLegend. It then reads from the item the property that the legend names in PlottedProperty.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using BradaTo.Controls;
using BradaTo.Controls.LineChart;

namespace BradaTo.Converters
{
    [ValueConversion( typeof( object ), typeof( string ) )]
    class LineChartLegendConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            TextBlock text = ( TextBlock )value;
            Object oDataItem = text.Tag;
            DependencyObject parent = Helper.findElementOfTypeUp( ( Visual )value, typeof( ListBoxItem ) );
            ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer( parent );
            LineLegend legend = ( LineLegend )Helper.findElementOfTypeUp( itemsControl, typeof( LineLegend ) );
            // The property is looked up by name through TypeDescriptor, so items of any class
            // work. PlottedProperty must match one of their property names, because the
            // collection's indexer returns null for an unknown name.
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
