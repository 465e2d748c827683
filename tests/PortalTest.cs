/*
 * Gives each test its own database file in the temp folder and signs in user 0; the file is
 * deleted on dispose. Parallel runs are off because Database.File and SessionContext.Current are
 * static state that every test overwrites.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALRELIO.Runtime.Persistence;
using VALRELIO.Services.Identification;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test class gets a fresh database and signs in as the administrator.</summary>
    public abstract class PortalTest : IDisposable
    {
        protected PortalTest()
        {
            Database.File = Path.Combine(Path.GetTempPath(), "portal-test-" + Guid.NewGuid().ToString("N") + ".db");
            SignIn("0");
        }

        protected static void SignIn(string userId)
        {
            SessionContext.Current.UserID = userId;
        }

        public void Dispose()
        {
            if (File.Exists(Database.File)) File.Delete(Database.File);
        }
    }
}
