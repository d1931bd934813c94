/*
 * Shows the running assembly's version in lblVersion, with logo2.png as the navigation title icon.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroTo.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class About : ContentPage
    {
        string version = string.Empty;
        string title = string.Empty;
        string description = string.Empty;
        
        public About()
        {
            InitializeComponent();
            NavigationPage.SetTitleIcon(this, "logo2.png");
            version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.lblVersion.Text = version;
        }
    }
}
