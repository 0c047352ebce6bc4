/*
 * Keeps a legend list in step with a bound collection and with the name of the plotted property.
 * When the DataContext changes, the legend moves its collection and item subscriptions from the
 * old value to the new one. After that, any collection change, or a change of the plotted property
 * on an item, regenerates the legend's items through RefreshView. The plotted property name and
 * color selector are stored as LineChartControl attached values on this control, so markup and
 * code reach the same storage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Data;

namespace BradaTo.Controls.LineChart
{
	/// <summary>
	/// Interaction logic for LineLegend.xaml
	/// </summary>
	public partial class LineLegend : UserControl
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

		public LineLegend()
		{

            // Watches the attached plotted-property value on this instance, so switching which
            // property is plotted also refreshes the legend.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(LineChartControl.PlottedPropertyProperty, typeof(LinePlotter));
            dpd.AddValueChanged(this, PlottedPropertyChanged);

            // Hooked in the constructor so that the first DataContext assignment already
            // subscribes to the collection.
            DataContextChanged += new DependencyPropertyChangedEventHandler(DataContextChangedHandler);

            InitializeComponent();
        }
        private void DataContextChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The old collection and its items are let go, so they no longer refresh this legend.
            if (e.OldValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= BoundCollectionChanged;
            }
            if (e.OldValue is IEnumerable)
            {
                foreach (object item in (IEnumerable)e.OldValue)
                {
                    if (item is INotifyPropertyChanged) ((INotifyPropertyChanged)item).PropertyChanged -= itemPropertyChanged;
                }
            }
            // Only the collection itself is watched here for adds, removes and resets; the
            // item-level hooks are laid by the rescan below, which also covers a DataContext that
            // is a plain list.
            if (DataContext is INotifyCollectionChanged)
            {
                INotifyCollectionChanged incc =
                    (INotifyCollectionChanged)DataContext;
                incc.CollectionChanged += new NotifyCollectionChangedEventHandler(BoundCollectionChanged);
            }
            ObserveBoundCollectionChanges();
        }
        private void BoundCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshView();

            // Items added by this change have no PropertyChanged hook yet, so the whole collection
            // is rescanned after each change.
            ObserveBoundCollectionChanges();
        }
        private void PlottedPropertyChanged(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// Regenerates the legend's items, so their texts are converted again.
        /// </summary>
        private void RefreshView()
        {
            legend.Items.Refresh();
        }


        private void ObserveBoundCollectionChanges()
        {
            // GetDefaultView gives null when DataContext is null, and then there are no items to
            // observe.
            CollectionView cv = (CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(DataContext);
            if (null == cv) return;
            //This will enumerate the collection
            foreach (object item in cv)
            {
                if (item is INotifyPropertyChanged)
                {
                    INotifyPropertyChanged pn = (INotifyPropertyChanged)item;
                    // Hooked once, however often the collection is rescanned.
                    pn.PropertyChanged -= itemPropertyChanged;
                    pn.PropertyChanged += new PropertyChangedEventHandler(itemPropertyChanged);
                }
            }
        }

        private void itemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to other properties of an item leave the legend alone; only the property
            // named by PlottedProperty regenerates it.
            if (e.PropertyName.Equals(PlottedProperty))
            {
                RefreshView();
            }
        }
    }
}
