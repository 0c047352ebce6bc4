using System.Windows.Media;

namespace BradaTo.Controls
{
    /// <summary>
    /// Picks the brush for one plotted item, given its position among the items.
    /// </summary>
    public interface IColorSelector
    {
        Brush selectBrush( object item, int index );
    }
}
