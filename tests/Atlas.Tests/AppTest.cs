using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Atlas.Tests
{
    // Each test plays the app through the host, as a person would, with its own data folder.
    public abstract class AppTest : IDisposable
    {
        readonly string data = Path.Combine(Path.GetTempPath(), "atlas-test-" + Guid.NewGuid().ToString("N"));

        protected AppTest() { Environment.SetEnvironmentVariable("ATLAS_DATA", data); }

        protected Player Start(string device) { return Player.Start(device); }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("ATLAS_DATA", null);
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }
    }
}
