/*
 * Picks the app's first page from data stored on the device. If the saved company URL setting has
 * no text, the device counts as unregistered and opens Register. Otherwise it loads the first
 * stored employee and marks the session as logged in when one exists. It then opens Login if
 * access was already requested, or RequestForm if not. The setting is read before db.VerifyVersion
 * runs.
 */
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Helpers;
using GalroTo.Models;
using GalroTo.views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroTo
{
    public class App : Application
	{
        #region common variables
        beUserSetting UserSetting;
        beEmployee Employee;
        blEmployee m_blEmployee = new blEmployee();
        blUserSetting m_blUserSetting = new blUserSetting();
        private DB db = new DB();
        #endregion

        public App()
		{
            #region GET USERSETTINGS
            UserSetting = m_blUserSetting.SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyURL.ToString());
            // Registration depends only on whether the stored company URL text is non-empty; any
            // non-empty text counts.
            Helpers.Settings.IsRegisterIn = (UserSetting.Text.Length == 0) ? false : true;
            db.VerifyVersion();
            #endregion

            if (Helpers.Settings.IsRegisterIn)
            {
                m_blEmployee.SelectTableEmployee();
                Employee = m_blEmployee.FindFirst();

                // An Emp_Id of zero is treated as meaning no employee row is stored. In that case
                // the logged-in flag is left as it was.
                if (Employee.Emp_Id != 0)
                {
                    Helpers.Settings.Emp_Id = Employee.Emp_IdElretix;
                    Helpers.Settings.IsLoginIn = true;
                }
                // Each start page is wrapped in a NavigationPage so later pages can push and
                // remove pages on its stack.
                if (Helpers.Settings.AccessRequested)
                {
                    this.MainPage = new NavigationPage(new Login());
                }else
                {
                    this.MainPage = new NavigationPage(new RequestForm());
                }

            }
            else
            {
                this.MainPage = new NavigationPage(new Register());
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
