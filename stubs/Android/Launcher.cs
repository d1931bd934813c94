// Part of the phone stand-in: what Android does when the app's icon is tapped. It makes sure the
// documents folder exists, creates the MainLauncher activity and calls its OnCreate on the UI
// thread, then reads the typed commands, one a line, until "quit" or the end of the input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;

namespace GalroTo.Droid.Phone
{
    public static class Launcher
    {
        public static int Main(string[] args)
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Screen.Current.Run(line);
            return 0;
        }

        /// <summary>
        /// Launches the app as Android does and gives what the screen printed until it was idle.
        /// </summary>
        public static string Start()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"));
            var activityType = typeof(Launcher).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return Screen.Current.Run(() =>
            {
                var activity = Activator.CreateInstance(activityType);
                activityType.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { new Bundle() });
            });
        }
    }
}
