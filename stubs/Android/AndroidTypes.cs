// Plain stand-in for the Android types src/Droid/MainActivity.cs uses: the activity and its
// attribute, the enums named in that attribute and in the permission callback, the bundle, the
// window whose bar colours the activity sets, and Color.Rgb.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
        public bool HardwareAccelerated { get; set; }
    }

    public class Activity
    {
        readonly Android.Views.Window window = new Android.Views.Window();

        public Android.Views.Window Window
        {
            get { return window; }
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        ScreenSize = 1024
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public byte R, G, B;

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color { R = (byte)red, G = (byte)green, B = (byte)blue };
        }
    }
}

namespace Android.Views
{
    public class Window
    {
        public Android.Graphics.Color StatusBarColor { get; private set; }
        public Android.Graphics.Color NavigationBarColor { get; private set; }

        /// <summary>
        /// Only records the colour, where Android repaints the status bar.
        /// </summary>
        public void SetStatusBarColor(Android.Graphics.Color color)
        {
            StatusBarColor = color;
        }

        public void SetNavigationBarColor(Android.Graphics.Color color)
        {
            NavigationBarColor = color;
        }
    }
}
