/*
 * Draws a line chart of one numeric property across the items of the bound collection onto a
 * canvas. ConstructChart is the single drawing routine: it clears the canvas and rebuilds guide
 * lines, value labels, Monday date markers, a filled area, the connecting line and point markers
 * from scratch. It runs when the DataContext, the collection, the plotted property on an item, the
 * plotted property name, HoleSize set through its wrapper, or the control's size changes.
 * Subscriptions follow the DataContext: the old collection and items are unhooked and the new ones
 * hooked. Items are rescanned after each collection change so that new ones are watched too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using System.Collections.Specialized;
using System.Collections;
using System.Collections.Generic;
using BradaTo.DataClasses;
using System.Globalization;
using System.Windows.Shapes;
using System.Windows.Media;

namespace BradaTo.Controls.LineChart
{
	/// <summary>
	/// Interaction logic for LinePlotter.xaml
	/// </summary>
	public partial class LinePlotter : UserControl
    {
        public string PlottedProperty
        {
            get { return LineChartControl.GetPlottedProperty(this); }
            set { LineChartControl.SetPlottedProperty(this, value); }
        }
        public IColorSelector ColorSelector
        {
            get { return LineChartControl.GetColorSelector(this); }
            set { LineChartControl.SetColorSelector(this, value); }
        }

        /// <summary>
        /// Registered with a default of 0.0 and no change callback, so any redraw is left to the
        /// CLR setter.
        /// </summary>
        public static readonly DependencyProperty HoleSizeProperty = DependencyProperty.Register("HoleSize",
            typeof(double), typeof(LinePlotter), new UIPropertyMetadata(0.0d));

        public double HoleSize
        {
            // Only a set through this wrapper redraws. A value set by binding or style goes to
            // SetValue directly and does not call ConstructChart.
            set
            {
                SetValue(HoleSizeProperty, value);
                ConstructChart();
            }
            get
            {
                return (double)GetValue(HoleSizeProperty);
            }
        }

        private void PlottedPropertyChanged(object sender, EventArgs e)
        {
            ConstructChart();
        }

		public LinePlotter()
		{
            // Redraws when the attached plotted-property name on this instance changes, as the
            // chart then reads a different property from every item.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(LineChartControl.PlottedPropertyProperty, typeof(LinePlotter));
            dpd.AddValueChanged(this, PlottedPropertyChanged);

			InitializeComponent();

            this.DataContextChanged += new DependencyPropertyChangedEventHandler(DataContextChangedHandler);
        }

        private void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old collection and its items are let go, so they no longer redraw this plotter.
            if (e.OldValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= BoundCollectionChanged;
            }
            if (e.OldValue is IEnumerable)
            {
                foreach (object item in (IEnumerable)e.OldValue)
                {
                    if (item is INotifyPropertyChanged) ((INotifyPropertyChanged)item).PropertyChanged -= ItemPropertyChanged;
                }
            }
            if (DataContext is INotifyCollectionChanged)
            {
                INotifyCollectionChanged incc =
                    (INotifyCollectionChanged)DataContext;
                incc.CollectionChanged += new NotifyCollectionChangedEventHandler(BoundCollectionChanged);
            }
            // The chart is drawn before the items are rescanned; both read the same default view
            // of the new DataContext.
            ConstructChart();
            ObserveBoundCollectionChanges();
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property of an item do not redraw; only the property named by
            // PlottedProperty does.
            if (e.PropertyName.Equals(PlottedProperty))
            {
                ConstructChart();
            }
        }

        private void ObserveBoundCollectionChanges()
        {
            CollectionView cv = (CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(DataContext);
            if (null == cv) return;
            //This will enumerate the collection
            foreach (object item in cv)
            {
                if (item is INotifyPropertyChanged)
                {
                    INotifyPropertyChanged pn = (INotifyPropertyChanged)item;
                    // Hooked once, however often the collection is rescanned.
                    pn.PropertyChanged -= ItemPropertyChanged;
                    pn.PropertyChanged += new PropertyChangedEventHandler(ItemPropertyChanged);
                }
            }
        }

        private void BoundCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ConstructChart();
            ObserveBoundCollectionChanges();
        }
        /// <summary>
        /// Reads the property by name at run time through TypeDescriptor. The named property must
        /// exist on each item and hold a double, since the value is unboxed straight to double; a
        /// missing name or another type throws.
        /// </summary>
        double GetPlottedPropertyValue(object item)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(item);
            object plotted = pdc[PlottedProperty].GetValue(item);
            return (double)plotted;
        }

        private void ConstructChart()
        {
            CollectionView cv = (CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(DataContext);
            if (null == cv) return;
            // The canvas is cleared before the width check, so a control with no width yet shows
            // nothing rather than an earlier chart; a later resize draws again.
            canvas.Children.Clear();
            if (0 >= ActualWidth) return;

            double margin = 20;
            // Values are mapped into a band two thirds of the height tall, running from H/3 - 50
            // at the maximum down to H - 50 at the minimum, which leaves 50 units below for date
            // labels. With H = 300 the band spans 50 to 250.
            double YMax = (2 * this.ActualHeight) / 3;
            // max starts at 0, so it is never below 0; min then starts from max and falls to the
            // smallest value.
            double max = 0;
            foreach (object item in cv)
            {
                if (max < GetPlottedPropertyValue(item)) max = GetPlottedPropertyValue(item);
            }
            double min = max;
            foreach (object item in cv)
            {
                if (min > GetPlottedPropertyValue(item)) min = GetPlottedPropertyValue(item);
            }
            // A flat series would have zero range, so the floor drops to 0. For example, all
            // values of 5 give min 0 and max 5, and every point sits on the top line. If every
            // value is 0, diff is forced to 1 so the mapping never divides by zero.
            if (min == max) min = 0;
            double diff = max - min;
            if (0 == diff) diff = 1;

            double mmax = max - min;
            // Applies the same mapping as the points, here to max, the midpoint and min. With H =
            // 300, min 10 and max 30: diff is 20, so the max line lands at 200 - 20*200/20 + 100 -
            // 50 = 50, the mid line at 150 and the min line at 250.
            mmax = YMax - mmax * YMax / diff + this.ActualHeight / 3 - 50;
            double mmid = (max - min) / 2;
            mmid = YMax - mmid * YMax / diff + this.ActualHeight / 3 - 50;
            double mmin = min - min;
            mmin = YMax - mmin * YMax / diff + this.ActualHeight / 3 - 50;

            Line mmaxl = new Line();
            mmaxl.X1 = 0;
            mmaxl.X2 = this.ActualWidth;
            mmaxl.Y1 = mmax;
            mmaxl.Y2 = mmax;
            mmaxl.Stroke = Brushes.Gray;
            mmaxl.StrokeThickness = 1;
            canvas.Children.Add(mmaxl);

            Line mmidl = new Line();
            mmidl.X1 = 0;
            mmidl.X2 = this.ActualWidth;
            mmidl.Y1 = mmid;
            mmidl.Y2 = mmid;
            mmidl.Stroke = Brushes.LightGray;
            mmidl.StrokeThickness = 1;
            canvas.Children.Add(mmidl);

            Line mminl = new Line();
            mminl.X1 = 0;
            mminl.X2 = this.ActualWidth;
            mminl.Y1 = mmin;
            mminl.Y2 = mmin;
            mminl.Stroke = Brushes.Gray;
            mminl.StrokeThickness = 1;
            canvas.Children.Add(mminl);

            TextBlock tbMax = new TextBlock();
            // Each label shows its value rounded to two decimals after a dollar sign. It is
            // right-aligned in a box 50 wide at the right edge and raised 15 above its guide line.
            tbMax.Text = "$" + Math.Round(max, 2).ToString();
            tbMax.Foreground = Brushes.Gray;
            tbMax.Width = 50;
            tbMax.TextAlignment = TextAlignment.Right;
            canvas.Children.Add(tbMax);
            tbMax.SetValue(Canvas.LeftProperty, ActualWidth - 50);
            tbMax.SetValue(Canvas.TopProperty, mmax - 15);

            TextBlock tbMid = new TextBlock();
            // The middle label shows the value halfway between min and max, matching the middle
            // guide line.
            tbMid.Text = "$" + Math.Round(min + (max - min) / 2, 2).ToString();
            tbMid.Foreground = Brushes.Gray;
            tbMid.Width = 50;
            tbMid.TextAlignment = TextAlignment.Right;
            canvas.Children.Add(tbMid);
            tbMid.SetValue(Canvas.LeftProperty, ActualWidth - 50);
            tbMid.SetValue(Canvas.TopProperty, mmid-15);

            TextBlock tbMin = new TextBlock();
            tbMin.Text = "$" + Math.Round(min, 2).ToString();
            tbMin.Foreground = Brushes.Gray;
            tbMin.Width = 50;
            tbMin.TextAlignment = TextAlignment.Right;
            canvas.Children.Add(tbMin);
            tbMin.SetValue(Canvas.LeftProperty, ActualWidth - 50);
            tbMin.SetValue(Canvas.TopProperty, mmin-15);

            Polygon plg = new Polygon();

            LinearGradientBrush backgF = new LinearGradientBrush();
            backgF.StartPoint = new Point(0, 0);
            backgF.EndPoint = new Point(0, 1);
            backgF.GradientStops.Add(new GradientStop(Colors.White, -0.5));
            backgF.GradientStops.Add(new GradientStop(Colors.AliceBlue, 1));
            backgF.Opacity = 0.8;

            plg.Fill = backgF;
            // The fill polygon starts on the bottom line at the left edge, follows every point,
            // and closes on the bottom line under the last point, shading the area below the
            // curve.
            plg.Points.Add(new Point(0, YMax + this.ActualHeight / 3 - 50));
            List<LineChartPoint> pts = new List<LineChartPoint>();
            double X = 0;
            // Points are spread evenly over the width less the 20 margin. With width 420 and 10
            // items, they fall at x = 0, 40, ..., 360.
            double XX = (ActualWidth - margin) / cv.Count;
            foreach (object item in cv)
            {
                double Y = GetPlottedPropertyValue(item) - min;
                Y = YMax - Y * YMax / diff + this.ActualHeight / 3 - 50;
                LineChartPoint pt = new LineChartPoint(XX * X, Y);
                pt.Tag = item;
                // Every item must be a DailyStat, since the cast throws for any other type.
                DailyStat orderDay = (DailyStat)item;
                // An item whose Monday field equals 1 gets a vertical guide from the top line to
                // just under the bottom line. It also gets a date label below the bottom line, in
                // the current culture's short date pattern.
                if (1 == orderDay.Monday)
                {
                    Line lvert = new Line();
                    lvert.X1 = XX * X;
                    lvert.X2 = XX * X;
                    lvert.Y1 = mmax;
                    lvert.Y2 = mmin + 15;
                    lvert.StrokeThickness = 1;
                    lvert.Stroke = Brushes.LightGray;
                    canvas.Children.Add(lvert);
                    
                    TextBlock tb = new TextBlock();
                    tb.Text = CodecHelper.IntToDate(orderDay.Date).ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                    tb.Foreground = Brushes.Gray;
                    canvas.Children.Add(tb);
                    tb.SetValue(Canvas.LeftProperty, XX * X + 3);
                    tb.SetValue(Canvas.TopProperty, mmin + 2);
                }
                plg.Points.Add(new Point(pt.X, pt.Y));
                pts.Add(pt);
                X++;
            }
            plg.Points.Add(new Point((X - 1) * XX, YMax + this.ActualHeight / 3 - 50));
            canvas.Children.Add(plg);

            Color cBack = new Color();
            cBack.A = 255;
            cBack.R = 0;
            cBack.G = 117;
            cBack.B = 206;

            Color cBTo = new Color();
            cBTo.A = 255;
            cBTo.R = 0;
            cBTo.G = 117;
            cBTo.B = 206;

            // (0, 0) stands for "no previous point", so the first point starts no segment and each
            // later point is joined to the one before it.
            LineChartPoint working = new LineChartPoint(0, 0);

            foreach (LineChartPoint item in pts)
            {
                if (0 != working.X || 0 != working.Y)
                {
                    Line l = new Line();
                    l.X1 = working.X;
                    l.X2 = item.X;
                    l.Y1 = working.Y;
                    l.Y2 = item.Y;
                    l.StrokeThickness = 3;

                    l.Stroke = new SolidColorBrush(cBack);

                    canvas.Children.Add(l);
                }
                working = item;
            }

            foreach (LineChartPoint item in pts)
            {
                Ellipse el = new Ellipse();

                // Each marker is 10 across and placed 5 up and 5 left of its point, so it is
                // centered on it.
                el.Width = el.Height = 10;
                el.Fill = new SolidColorBrush(cBTo);

                el.Stroke = Brushes.AliceBlue;
                el.ToolTip = new ToolTip { Content = FindResource("pointToolTip") };
                el.ToolTipOpening += new ToolTipEventHandler(EllipseToolTipOpening);
                // The data item rides on Tag so the tooltip can take it as its DataContext when it
                // opens; its content, a new copy of the pointToolTip resource, shows that day.
                el.Tag = item.Tag;
                canvas.Children.Add(el);
                el.SetValue(Canvas.LeftProperty, item.X - 5);
                el.SetValue(Canvas.TopProperty, item.Y - 5);
            }
        }

        private void EllipseToolTipOpening(object sender, ToolTipEventArgs e)
        {
            Ellipse el = (Ellipse)sender;

            // When there is no view of the DataContext, the tooltip's DataContext is left as it
            // was.
            CollectionView cv = (CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(DataContext);
            if (null == cv) return;

            if (el.ToolTip != null)
            {
                ToolTip toolTip = (ToolTip)el.ToolTip;
                toolTip.DataContext = el.Tag;
            }
        }

        private void LinePlotter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The layout depends on ActualWidth and ActualHeight, so every resize rebuilds the
            // chart.
            ConstructChart();
        }
    }
}
