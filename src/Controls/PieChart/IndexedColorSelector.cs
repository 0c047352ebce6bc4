/*
 * Supplies brushes for chart items by position, cycling through a Brushes array held as a
 * dependency property so that it can be set or bound. When the array is null or empty, every item
 * gets black.
 */
using System.Windows.Media;
using System.Windows;

namespace BradaTo.Controls.PieChart
{
    public class IndexedColorSelector : DependencyObject, IColorSelector
    {
        public static readonly DependencyProperty BrushesProperty =
            DependencyProperty.Register("Brushes",
            typeof(Brush[]),
            typeof(IndexedColorSelector),
            new UIPropertyMetadata(null));

        public Brush[] Brushes
        {
            get
            {
                return (Brush[]) GetValue(BrushesProperty);
            }
            set
            {
                SetValue(BrushesProperty, value);
            }
        }
 


        public Brush selectBrush(object item, int index)
        {
            if (Brushes == null || Brushes.Length == 0)
            {
                return System.Windows.Media.Brushes.Black;
            }
            // Indices wrap around: with three brushes, index 4 takes Brushes[1].
            return Brushes[index % Brushes.Length];
        }

    }
}
