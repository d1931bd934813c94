using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The app keeps one database file and one settings file for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalroTo.Tests
{
    /// <summary>
    /// Points HOME at a temporary folder with its Documents folder before anything reads DB.Folder.
    /// </summary>
    static class TestHome
    {
        [ModuleInitializer]
        internal static void Init()
        {
            string home = Path.Combine(Path.GetTempPath(), "galroto-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }
    }
}
