using System;
using System.IO;
using BradaTo.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradaTo.Tests
{
    /// <summary>
    /// Gives each test a new, empty application-data folder, so that the program's database
    /// lands in a temporary folder and never in the user's own.
    /// </summary>
    public abstract class DataFolderTest : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BradaTo.Tests", Guid.NewGuid().ToString("N"));

        protected readonly Database Db;

        protected DataFolderTest()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            if (Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) != folder)
            {
                throw new InvalidOperationException("The application-data folder cannot be moved here, so the tests would touch the user's own data.");
            }
            Db = new Database();
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }
    }
}
