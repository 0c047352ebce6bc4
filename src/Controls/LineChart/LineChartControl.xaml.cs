/*
 * Hosts the line chart and defines the two attached properties through which its inner controls
 * receive the plotted property name and the color selector. Setting either on an element passes
 * the value down to every descendant that has not set its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace BradaTo.Controls.LineChart
{
    /// <summary>
    /// The line chart: a LinePlotter and its LineLegend over the same items, the DataContext.
    /// PlottedProperty and ColorSelector, set here, are inherited by both.
    /// </summary>
    public partial class LineChartControl : UserControl
    {
        /// <summary>
        /// Both properties are registered with Inherits and a default of null, so an element with
        /// no value set anywhere above it reads null.
        /// </summary>
        public static readonly DependencyProperty PlottedPropertyProperty =
            DependencyProperty.RegisterAttached("PlottedProperty", typeof(string), typeof(LineChartControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ColorSelectorProperty =
            DependencyProperty.RegisterAttached("ColorSelector", typeof(IColorSelector), typeof(LineChartControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// These static Get and Set pairs are the accessors that XAML's attached-property syntax
        /// calls, as in LineChartControl.PlottedProperty="Amount".
        /// </summary>
        public static string GetPlottedProperty(UIElement element)
        {
            return (string)element.GetValue(PlottedPropertyProperty);
        }

        public static void SetPlottedProperty(UIElement element, string value)
        {
            element.SetValue(PlottedPropertyProperty, value);
        }

        public static IColorSelector GetColorSelector(UIElement element)
        {
            return (IColorSelector)element.GetValue(ColorSelectorProperty);
        }

        public static void SetColorSelector(UIElement element, IColorSelector value)
        {
            element.SetValue(ColorSelectorProperty, value);
        }

        public LineChartControl()
        {
            InitializeComponent();
        }
    }
}
