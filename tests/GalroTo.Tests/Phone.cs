using System;
using System.IO;
using System.Linq;
using GalroTo.BusinessEntities;
using GalroTo.Droid.Phone;
using GalroTo.Helpers;
using GalroTo.Models;
using Plugin.Connectivity;
using Plugin.Geolocator;

namespace GalroTo.Tests
{
    /// <summary>
    /// Drives the app on the phone stand-in as a user does: launched through MainActivity, then the
    /// typed commands; each call gives what the screen printed.
    /// </summary>
    static class Phone
    {
        /// <summary>
        /// A phone the app has never run on, pointed at the test server's port.
        /// </summary>
        public static void Wipe(CompanyServerFixture server)
        {
            CrossConnectivity.AirplaneMode = false;
            CrossGeolocator.Fix = null;
            File.Delete(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()));
            File.Delete(Path.Combine(DB.Folder, "settings.json"));
            server.Reset();
            Settings.Port = server.Port.ToString();
        }

        public static string Launch()
        {
            return Launcher.Start();
        }

        public static string Run(params string[] commands)
        {
            return string.Concat(commands.Select(c => Screen.Current.Run(c)));
        }

        public static string Register()
        {
            return Launch() + Run("type CompanyServiceIP 127.0.0.1", "type CompanyName Acme", "tap btnRegister");
        }

        public static string RequestAccess(string employeeId = "1001", string password = "pass1001")
        {
            return Register() + Run("type employeeid " + employeeId, "type password " + password, "tap btnRequest");
        }

        public static string LogIn(string employeeId = "1001", string password = "pass1001")
        {
            return Run("type employeeid " + employeeId, "type password " + password, "tap btnLogin");
        }

        public static string ToOptions()
        {
            return RequestAccess() + LogIn();
        }

        /// <summary>
        /// The rows of a table in the phone's SQLite file.
        /// </summary>
        public static System.Collections.Generic.List<T> Table<T>() where T : new()
        {
            return new SQLite.SQLiteConnection(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true).Table<T>().ToList();
        }
    }
}
