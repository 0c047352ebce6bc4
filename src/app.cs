/*
 * Sets the resource culture to the user's current culture, then hooks the dispatcher's
 * unhandled-exception event at startup so any exception escaping the UI thread is reported through
 * ExceptionReporter and ends the application.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;
using System.Globalization;
using BradaTo.Properties;

namespace BradaTo
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // This runs in the constructor, before OnStartup, so resource lookups use the current
            // culture from the start.
            BradaTo.Properties.Resources.Culture = CultureInfo.CurrentCulture;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // The handler is registered before base.OnStartup so that exceptions raised while
            // startup handlers run also reach it.
            Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);
            base.OnStartup(e);
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string msg = e.Exception.Message;
            string stackTrace = e.Exception.StackTrace;

            // Only three levels of inner exceptions are joined, and deeper ones are dropped; for
            // example, outer "A" with inner "B" gives "A\r\n - B".
            if (e.Exception.InnerException != null)
            {
                msg += "\r\n - " + e.Exception.InnerException.Message;
                stackTrace += "\r\n - " + e.Exception.InnerException.StackTrace;

                if (e.Exception.InnerException.InnerException != null)
                {
                    msg += "\r\n - " + e.Exception.InnerException.InnerException.Message;
                    stackTrace += "\r\n - " + e.Exception.InnerException.InnerException.StackTrace;

                    if (e.Exception.InnerException.InnerException.InnerException != null)
                    {
                        msg += "\r\n - " + e.Exception.InnerException.InnerException.InnerException.Message;
                        stackTrace += "\r\n - " + e.Exception.InnerException.InnerException.InnerException.StackTrace;
                    }
                }
            }

            ExceptionReporter.Show(msg, stackTrace);
            
            // Shutdown is requested once ExceptionReporter.Show returns.
            Application.Current.Shutdown();
        }
    }
}
