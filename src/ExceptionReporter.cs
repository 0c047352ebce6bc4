using System.Windows;

namespace BradaTo
{
    /// <summary>
    /// Shows the user a report of an error that nothing else handled.
    /// </summary>
    public static class ExceptionReporter
    {
        public static void Show( string message, string stackTrace )
        {
            MessageBox.Show( message + "\r\n\r\n" + stackTrace, BradaTo.Properties.Resources.TextBradaTo,
                MessageBoxButton.OK, MessageBoxImage.Error );
        }
    }
}
