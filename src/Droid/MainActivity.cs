/*
 * Android entry activity. It initialises the dialog, current-activity, Xamarin.Forms, calendar and
 * ZXing libraries, colours the system bars grey, and creates any missing local database tables
 * before loading the shared App. Permission results are forwarded to the permissions plugin and
 * the ZXing handler.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Acr.UserDialogs;
using Plugin.Permissions;
using XamForms.Controls.Droid;
using ZXing.Net.Mobile.Forms.Android;

using Xamarin.Forms;
using GalroTo.BusinessEntities;

namespace GalroTo.Droid
{
    /// <summary>
    /// Portrait-only; listing ScreenSize in ConfigurationChanges means a screen size change does
    /// not recreate the activity.
    /// </summary>
    [Android.App.Activity(Label = "Elretix Mobile", Icon = "@drawable/blueLogo",
    MainLauncher = true,
    ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize,
    ScreenOrientation = ScreenOrientation.Portrait,
    Theme = "@android:style/Theme.Material.Light",
    HardwareAccelerated = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        DB db = new DB();

        protected override void OnCreate(Bundle bundle)
        {
            UserDialogs.Init(this);

            base.OnCreate(bundle);

            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, bundle);
            // Forms.Init must run before LoadApplication creates App.
            Xamarin.Forms.Forms.Init(this, bundle);
            Calendar.Init();
            global::ZXing.Net.Mobile.Forms.Android.Platform.Init();
            var statusBarColor = Android.Graphics.Color.Rgb(128, 128, 128);
            Window.SetStatusBarColor(statusBarColor);
            var navigationBarColor = Android.Graphics.Color.Rgb(128, 128, 128);
            Window.SetNavigationBarColor(navigationBarColor);
            // Create database if not exists and add instructions
            db.CreateDatabase();

            // CreateDatabase runs before this line so the tables exist when App starts; its bool
            // result is ignored here.
            LoadApplication(new App());
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Both handlers receive every result so whichever library asked for the permission can
            // complete its request.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            ZXing.Net.Mobile.Android.PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
