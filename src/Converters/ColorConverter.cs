/*
 * Picks the fill brush for a pie legend's color swatch from the Rectangle it is bound to. It
 * climbs from the rectangle to its ListBoxItem, then to that item's ItemsControl and then to the
 * enclosing PieLegend. It then asks the legend's ColorSelector for a brush.
 */
using System;
using System.Windows;
using System.Windows.Data;
using BradaTo.Controls;
using System.Windows.Media;
using System.Windows.Controls;
using BradaTo.Controls.PieChart;
using System.Windows.Shapes;

namespace BradaTo.Converters
{
    [ValueConversion( typeof( object ), typeof( Brush ) )]
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            Rectangle rectangle = ( Rectangle )value;
            DependencyObject parent = Helper.findElementOfTypeUp( rectangle, typeof( ListBoxItem ) );
            ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer( parent );
            PieLegend legend = ( PieLegend )Helper.findElementOfTypeUp( itemsControl, typeof( PieLegend ) );
            System.Windows.Data.CollectionView items = ( System.Windows.Data.CollectionView )CollectionViewSource.GetDefaultView( itemsControl.DataContext );
            // The Tag holds the data item, and its position in the default view of the list's
            // DataContext becomes the index. CollectionView.IndexOf gives -1 when the item is not
            // in that view.
            int index = items.IndexOf( rectangle.Tag );

            Brush colBrush = null;
            // Without a selector, every swatch falls back to black.
            if ( legend.ColorSelector != null )
                colBrush = legend.ColorSelector.selectBrush( rectangle.Tag, index );
            else
                colBrush = Brushes.Black;
            return colBrush;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
