/*
 * A BackgroundWorker that also carries a TextBlock, so a status display travels with the worker.
 */
using System.Runtime;
using System.Windows.Controls;
using System.ComponentModel;

namespace BradaTo.DataClasses
{
    public class BackgroundWorkerWithStatus : BackgroundWorker
    {
        public TextBlock Status;

        public BackgroundWorkerWithStatus( )
        {
        }
    }
}
