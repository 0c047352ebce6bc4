using System.Windows.Controls;

namespace BradaTo.Controls.PieChart
{
    /// <summary>
    /// Lists the items of its DataContext, each a swatch from ColorSelector and the value of the
    /// item's property that PlottedProperty names.
    /// </summary>
    public partial class PieLegend : UserControl
    {
        public string PlottedProperty { get; set; }

        public IColorSelector ColorSelector { get; set; }

        public PieLegend()
        {
            InitializeComponent();
        }
    }
}
