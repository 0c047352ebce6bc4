using System.Data.SQLite;
using System.Data.Common;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using BradaTo.Classes;
using BradaTo.DataClasses;

namespace BradaTo
{
    /// <summary>
    /// Lists the products and charts the daily sales and the countries of all products together.
    /// </summary>
    public partial class MainWindow : Window
    {
        private ProductService productService = new ProductService();
        private ProductCollection products = new ProductCollection();

        public MainWindow()
        {
            InitializeComponent();
            productService.LoadProducts(productService.Connection, products);
            ProductList.ItemsSource = products;
            Product2 allProducts = new Product2 { Id = -1 };
            SalesChart.DataContext = productService.GetDailySales(allProducts, productService.Connection);
            CountryLegend.DataContext = productService.GetCountrySales(allProducts, productService.Connection);
        }

        /// <summary>
        /// The reminder needs a shown owner, so it waits for Loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (new BradaToLicense().Active == false)
            {
                LicenseReminderWindow reminder = new LicenseReminderWindow();
                reminder.Owner = this;
                reminder.ShowDialog();
            }
        }
    }

    public partial class ArticlePreviewWindow : Window
    {
        public ArticlePreviewWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The XAML wires Loaded to this handler, so removing it breaks the build even though it is
        /// empty.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }

    public partial class LicenseReminderWindow : Window
    {
        public LicenseReminderWindow()
        {
            InitializeComponent();
        }

        private void LaterBtn_Click(object sender, RoutedEventArgs e)
        {
            // close button
            Close();
        }

        /// <summary>
        /// If Process.Start throws, Close is skipped and the reminder stays open.
        /// </summary>
        private void PurchaseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Purchase button - leads to a purchase page
            System.Diagnostics.Process.Start(CodecHelper.Decode("BOoXYLagoB2dd0k6K4eOeSgLvhACxq42C2pHOJG0Ul8="));
            // close this window
            Close();
        }

        private void EnterCodeBtn_Click(object sender, RoutedEventArgs e)
        {

            // USING A DIALOG!
            // button to show a dialog where user needs to enter the code
            LicenseDialog dialog = new LicenseDialog();
            // Setting the owner keeps the dialog above this window and ties it to this window's
            // lifetime.
            dialog.Owner = this;
            // ShowDialog blocks until the licence dialog closes, so the licence check below sees
            // whatever the user entered.
            dialog.ShowDialog();
            // if the licese was updated close the window
            BradaTo.DataClasses.BradaToLicense license = new BradaTo.DataClasses.BradaToLicense();
            // If the licence is still inactive, the reminder stays open so the user can pick
            // another option.
            if (license.Active == true)
            {
                Close();
            }

        }
    }
}
