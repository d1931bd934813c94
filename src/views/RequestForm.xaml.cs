/*
 * A page where an employee asks for access for this device. A Request tap first checks the fields
 * and the connection. If no device IDs are stored, it makes two new GUIDs, fetches the employee
 * from the web service and validates the result. Validation checks the ID, the encrypted password,
 * the lock flag and the device binding. It then saves the employee locally, registers the device
 * IDs on the server, marks access as requested and moves to Login. A shared flag blocks
 * overlapping taps, and a loading dialog covers the work until every path hides it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Common;
using GalroTo.Helpers;
using GalroTo.Models;
using Plugin.Multilingual;
using Xamarin.Forms;

namespace GalroTo.views
{
    public partial class RequestForm : ContentPage
    {
        public beEmployee Employee;

        readonly blGlobalParameters m_blGlobalParameters = new blGlobalParameters();
        readonly blEmployee m_blEmployee = new blEmployee();
        readonly Connectivity connectivity = new Connectivity();
        DB db = new DB();

        /// <summary>
        /// Set for the whole Request handler, so that repeated taps don't start a second request
        /// while one is awaiting.
        /// </summary>
        private bool stopFiringEvents;
        List<beGlobalParameters> listGP = new List<beGlobalParameters>();
		public RequestForm()
        {
            InitializeComponent();
            var culture = CrossMultilingual.Current.DeviceCultureInfo;
            var nativeName = culture.EnglishName;
            NavigationPage.SetHasNavigationBar(this, false);
            company.Text = Settings.CompanyName;
            // The company name is shown read-only. It can only be changed through the Register
            // page that the server button opens.
            company.IsEnabled = false;
            employeeid.Text = string.Empty;
            password.Text = string.Empty;
        }
        private async void OnRequestButtonClicked(object sender, EventArgs a)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                showLoading("Contacting server. Please wait...");
                // ConfigureAwait(true) resumes on the UI context, which the control and navigation
                // calls after it need.
                await Task.Delay(TimeSpan.FromMilliseconds(500)).ConfigureAwait(true);
                beEmployee oEmp = new beEmployee();
                Settings.Error = string.Empty;
                // Until access has been requested, any stored device IDs are cleared, so a new
                // pair is made below.
                if (!Settings.AccessRequested)
                {
                    Settings.DeviceID1 = string.Empty;
                    Settings.DeviceID2 = string.Empty;
                }

                if (!string.IsNullOrEmpty(employeeid.Text) && !string.IsNullOrEmpty(password.Text))
                {
                    if (connectivity.DoIHaveInternet())
                    {
                        // New IDs are made only when none are stored. With IDs kept from an
                        // earlier request, the page goes to Login instead of calling the service
                        // again.
                        if (Settings.DeviceID1.Length == 0 && Settings.DeviceID2.Length == 0)
                        {
                            string deviceID1 = Guid.NewGuid().ToString();
                            string deviceID2 = Guid.NewGuid().ToString();

                            // The IDs are stored before the web call, so that
                            // ValidateEmployeeAsync later sends this same pair to the server.
                            Settings.DeviceID1 = deviceID1;
                            Settings.DeviceID2 = deviceID2;

                            // Both inputs are trimmed here and trimmed the same way again inside
                            // ValidateEmployeeAsync when they are compared.
                            oEmp = await m_blEmployee.GetEmployeeWebServiceAsync(employeeid.Text.Trim(), password.Text.Trim());
                            await ValidateEmployeeAsync(oEmp);
                        }
                        else
                        {
                            if (Settings.AccessRequested)
                            {
                                var LoginPage = new Login();
                                Navigation.PushAsync(LoginPage);
                                // Count - 2 is this page once Login has been pushed. Removing it
                                // keeps Back from returning to the form.
                                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                            }
                            else if (Settings.Error.Length > 0)
                            {
                                showAlertAsync("Error: " + Settings.Error);
                            }
                            else
                            {
                                showAlertAsync("Erase all Elretix Mobile App data on this device and request access again");
                            }
                        }
                    }
                    else
                    {
                        showAlertAsync("Network error connection");
                    }
                }
                else
                {
                    showAlertAsync("Fields required");
                }
                // Every branch falls through to here, which hides the dialog and allows another
                // Request tap.
                UserDialogs.Instance.HideLoading();
                stopFiringEvents = false;
            }
        }
        private async void OnServerButtonClicked(object sender, EventArgs a)
        {
            if (!stopFiringEvents)
            {
                var RegisterPage = new Register();
                await Navigation.PushAsync(RegisterPage);
                // Takes this page off the stack so that the Register page replaces it.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                stopFiringEvents = false;
            }
        }


        public async Task ValidateEmployeeAsync(beEmployee emp)
        {
            // The ID is compared trimmed and without regard to case, so "ab12 " matches "AB12".
            // The typed password is encrypted with the same routine as the stored value and
            // compared as ciphertext. A null EmployeeId fails the check and goes to the message
            // branch.
            if (emp.EmployeeId != null
               && emp.EmployeeId.ToLower() == employeeid.Text.Trim().ToLower()
               && emp.Password == GalroTo.Common.CommonFunctions.Encrypt(password.Text.Trim(), true))
            {
                if (emp.IsLocked == false)
                {
                    // An employee whose server record already has a device ID is rejected, and
                    // AccessRequested is reset.
                    if (emp.DeviceID1.Length == 0 && emp.DeviceID2.Length == 0)
                    {
                        // These copies feed the device-ID update below and the ChangedBy values
                        // that Register writes later.
                        Settings.Emp_Id = emp.Emp_IdElretix;
                        Settings.Dept_Id = emp.Dept_Id;
                        Settings.BudgetaryDepartment = emp.BudgetaryDepartment;
                        Settings.HandPunchId = emp.HandPunchId;
                        bool m_devicesUpdated = false;

                        // The local employee record is saved before the server call, whether or
                        // not that call succeeds.
                        m_blEmployee.UpdateTablebeemployee(emp);
                        m_devicesUpdated = await m_blEmployee.UpdateDevicesIDWebService(Settings.DeviceID1, Settings.DeviceID2, Settings.Emp_Id.ToString());
                        // Success needs both an empty Settings.Error and a true result from the
                        // service. Otherwise the error is shown and then cleared, so the next
                        // attempt starts clean.
                        if (Settings.Error.Length == 0 & m_devicesUpdated)
                        {
                            UserDialogs.Instance.HideLoading();
                            Settings.AccessRequested = true;
                            var LoginPage = new Login();
                            Navigation.PushAsync(LoginPage);
                            Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                            showAlertAsync("Access request sent.");
                            
                        }
                        else
                        {
                            showAlertAsync(Settings.Error);
                            Settings.Error = String.Empty;
                        }
                    }
                    else
                    {
                        showAlertAsync("Employee ID is used on other device.");
                        Settings.AccessRequested = false;
                    }
                }
                else
                {
                    showAlertAsync("Please see your supervisor to unlock your system status.");
                }
            }
            else
            {
                // An empty Settings.Error means the service answered but the credentials didn't
                // match. Otherwise the service itself failed.
                if (Settings.Error.Length == 0)
                {
                    showAlertAsync("Please verify your information.");
                }
                else
                {
                   showAlertAsync("Server does not respond, try again later");
				}
            }
            // Hides the dialog on every outcome. The Request handler hides it again afterwards.
            UserDialogs.Instance.HideLoading();
        }
        /// <summary>
        /// Alert is not awaited, so the returned task is already complete and callers carry on
        /// without waiting for the user to dismiss it.
        /// </summary>
        public async Task showAlertAsync(string message)
        {
            UserDialogs.Instance.Alert(message, null, null);
        }
        public async Task showConfirmAsync(string message)
        {
            // Waits for the user's answer, then discards it.
            await UserDialogs.Instance.ConfirmAsync(message, null, null);
        }
        public void showLoading(string message)
        {
            UserDialogs.Instance.ShowLoading(message);
        }

    }
}
