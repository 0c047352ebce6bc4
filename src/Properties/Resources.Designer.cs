namespace BradaTo.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strongly typed texts of Resources.resx, looked up in Culture.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("BradaTo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string TextBradaTo
        {
            get { return ResourceManager.GetString("TextBradaTo", resourceCulture); }
        }

        public static string TextCode0
        {
            get { return ResourceManager.GetString("TextCode0", resourceCulture); }
        }

        public static string TextCode1
        {
            get { return ResourceManager.GetString("TextCode1", resourceCulture); }
        }

        public static string TextStatusAll
        {
            get { return ResourceManager.GetString("TextStatusAll", resourceCulture); }
        }

        public static string TextStatusSqlAll
        {
            get { return ResourceManager.GetString("TextStatusSqlAll", resourceCulture); }
        }

        public static string TextStatusAwaitingPayment
        {
            get { return ResourceManager.GetString("TextStatusAwaitingPayment", resourceCulture); }
        }

        public static string TextStatusSqlAwaitingPayment
        {
            get { return ResourceManager.GetString("TextStatusSqlAwaitingPayment", resourceCulture); }
        }

        public static string TextStatusBillingPage
        {
            get { return ResourceManager.GetString("TextStatusBillingPage", resourceCulture); }
        }

        public static string TextStatusSqlBillingPage
        {
            get { return ResourceManager.GetString("TextStatusSqlBillingPage", resourceCulture); }
        }

        public static string TextStatusChargeback
        {
            get { return ResourceManager.GetString("TextStatusChargeback", resourceCulture); }
        }

        public static string TextStatusSqlChargeback
        {
            get { return ResourceManager.GetString("TextStatusSqlChargeback", resourceCulture); }
        }

        public static string TextStatusComplete
        {
            get { return ResourceManager.GetString("TextStatusComplete", resourceCulture); }
        }

        public static string TextStatusSqlComplete
        {
            get { return ResourceManager.GetString("TextStatusSqlComplete", resourceCulture); }
        }

        public static string TextStatusConfirmationPurchaseAgreement
        {
            get { return ResourceManager.GetString("TextStatusConfirmationPurchaseAgreement", resourceCulture); }
        }

        public static string TextStatusSqlConfirmationPurchaseAgreement
        {
            get { return ResourceManager.GetString("TextStatusSqlConfirmationPurchaseAgreement", resourceCulture); }
        }

        public static string TextStatusFailed
        {
            get { return ResourceManager.GetString("TextStatusFailed", resourceCulture); }
        }

        public static string TextStatusSqlFailed
        {
            get { return ResourceManager.GetString("TextStatusSqlFailed", resourceCulture); }
        }

        public static string TextStatusPending
        {
            get { return ResourceManager.GetString("TextStatusPending", resourceCulture); }
        }

        public static string TextStatusSqlPending
        {
            get { return ResourceManager.GetString("TextStatusSqlPending", resourceCulture); }
        }

        public static string TextStatusRefunded
        {
            get { return ResourceManager.GetString("TextStatusRefunded", resourceCulture); }
        }

        public static string TextStatusSqlRefunded
        {
            get { return ResourceManager.GetString("TextStatusSqlRefunded", resourceCulture); }
        }
    }
}
