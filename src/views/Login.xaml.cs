/*
 * Signs an employee in, either through the web service or, with no connection, against the
 * employee row stored on the device. The constructor starts async loads it does not await: global
 * parameters are fetched, upserted into the local table and copied into Settings, and a pending
 * lock status is pushed to the server. The login button is enabled once the parameters load. A
 * shared stopFiringEvents flag makes repeated taps do nothing while a handler is busy.
 * ValidateEmployeeAsync checks credentials, access, lock state and device IDs, then either opens
 * Options or counts a failed attempt, locking the account when MaxPasswordAttempts is reached.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalroTo.BusinessLogic;
using GalroTo.BusinessEntities;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using GalroTo.Common;
using GalroTo.Models;
using System.Collections.Generic;
using GalroTo.Helpers;
using Acr.UserDialogs;
using Plugin.Multilingual;
using System.Resources;

namespace GalroTo.views
{
    public partial class Login : ContentPage
    {
        #region General Variables

        /// <summary>
        /// Set at the start of each guarded handler and reset to false at its end, so a second tap
        /// during that time is ignored.
        /// </summary>
        bool stopFiringEvents;
        blGlobalParameters m_blGlobalParameters = new blGlobalParameters();
        blEmployee m_blEmployee = new blEmployee();
        Connectivity connectivity = new Connectivity();
        public beEmployee Employee;
        DB db = new DB();
        blExceptionLog ExLog = new blExceptionLog();
        /// <summary>
        /// Filled by LoadGlobalParameters from the local SelectAll query.
        /// </summary>
        List<beGlobalParameters> listGP = new List<beGlobalParameters>();

        /// <summary>
        /// Holds the name of the running method, which is passed to the exception log.
        /// </summary>
        string sp = string.Empty;
        #endregion
        public Login()
        {
            InitializeComponent();
            string code = CrossMultilingual.Current.DeviceCultureInfo.EnglishName;
            NavigationPage.SetHasNavigationBar(this, false);
            // Both loads are async void and are not awaited, so the constructor keeps running and
            // their alerts can appear after the page is shown.
            LoadGlobalParametersWebService();
            LoadEmployeeInformation();
            company.Text = Helpers.Settings.CompanyName;
            company.IsEnabled = false;
            checkGPSPermission();
            // Cleared here even if App set it from a stored employee; only a successful
            // ValidateEmployeeAsync sets it to true again.
            Helpers.Settings.IsLoginIn = false;
        }

        /// <summary>
        /// Fetches parameters from the web service and merges them into the local table by
        /// Global_IdElretix. If the server has a row with id 7 and the device has none, that row is
        /// inserted; if the device has it, the row is updated in place. On an empty result or
        /// error, the alert is shown and the login button is not enabled.
        /// </summary>
        private async void LoadGlobalParametersWebService()
        {
            try
            {
                List<beGlobalParameters> result = await m_blGlobalParameters.GetBeGlobalParametersWebServiceAsync();

                // Text in Settings.Error counts as a failure even when rows came back.
                if (result.Count <= 0  || Helpers.Settings.Error.Length > 0)
                {
                    await DisplayAlert("Server offline", "Server does not respond, try again later", "OK");
                    return;
                }

                foreach (beGlobalParameters gp in result)
                {
                    beGlobalParameters lsgp = m_blGlobalParameters.SelectOneTablebeGlobalParametersById(gp.Global_IdElretix);
                    // A negative Global_IdElretix from the local lookup means no local row exists
                    // yet.
                    if (lsgp.Global_IdElretix < 0)
                    {
                        m_blGlobalParameters.InsertTableGlobalParameters(gp);
                    }
                    else
                    {
                        // The local primary key is copied onto the server row so the update hits
                        // the existing record and does not create a new one.
                        gp.Global_Id = lsgp.Global_Id;
                        m_blGlobalParameters.UpdateTableGlobalParameters(gp);
                    }

                    // Five scopes are copied into Settings. Text that Convert.ToInt32 or
                    // Convert.ToBoolean cannot parse throws, which jumps to the catch. The rows
                    // after it are then skipped and the button stays disabled.
                    if (gp.Scope == g_enm_GlobalParameters.OPT_MA_ShowDataDaysBack.ToString())
                    {
                        Helpers.Settings.ShowDataDaysBack = Convert.ToInt32(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_MA_ShowDataDaysNext.ToString())
                    {
                        Helpers.Settings.ShowDataDaysNext = Convert.ToInt32(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_MA_LiveBarcodeScanning.ToString())
                    {
                        Helpers.Settings.LiveBarcodeScanning = Convert.ToBoolean(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_PP_MaxPasswordAttempts.ToString())
                    {
                        Helpers.Settings.MaxPasswordAttempts = Convert.ToInt32(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_GEN_ERPDirectJobDelimiter_Scanned.ToString())
                    {
                        Helpers.Settings.ScannedDelimiter = gp.Text;
                    }
                }

                // Reached only after every row has been stored and copied.
                btnLogin.IsEnabled = true;

            }
            catch (Exception ex)
            {
                // The exception text is not kept; every failure shows the same offline alert.
                ex.ToString();
                await DisplayAlert("Server offline", "Server does not respond, try again later", "OK");
            }
        }


        /// <summary>
        /// Does the same merge and Settings copy as the web-service version, but reads
        /// synchronously through SelectAll. The filter is a quoted, comma-separated list of every
        /// g_enm_GlobalParameters name; for values A and B it is "'A', 'B'".
        /// </summary>
        private void LoadGlobalParameters()
        {
            string gp_names = string.Empty;
            // Cleared first so that only an error from this query decides the check below.
            Helpers.Settings.Error = string.Empty;

            foreach (g_enm_GlobalParameters gp in Enum.GetValues(typeof(g_enm_GlobalParameters)))
            {

                if (gp_names.Length != 0)
                {
                    gp_names = gp_names + ", " + "'" + gp.ToString() + "'";
                }
                else
                {
                    gp_names = "'" + gp.ToString() + "'";
                }
            }

            listGP = m_blGlobalParameters.SelectAll(gp_names, true);

            if (listGP.Count > 0 && Helpers.Settings.Error.Length == 0)
            {
                foreach (beGlobalParameters gp in listGP)
                {
                    beGlobalParameters lsgp = m_blGlobalParameters.SelectOneTablebeGlobalParametersById(gp.Global_IdElretix);
                    if (lsgp.Global_IdElretix < 0)
                    {
                        m_blGlobalParameters.InsertTableGlobalParameters(gp);
                    }
                    else
                    {
                        gp.Global_Id = lsgp.Global_Id;
                        m_blGlobalParameters.UpdateTableGlobalParameters(gp);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_MA_ShowDataDaysBack.ToString())
                    {
                        Helpers.Settings.ShowDataDaysBack = Convert.ToInt32(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_MA_ShowDataDaysNext.ToString())
                    {
                        Helpers.Settings.ShowDataDaysNext = Convert.ToInt32(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_MA_LiveBarcodeScanning.ToString())
                    {
                        Helpers.Settings.LiveBarcodeScanning = Convert.ToBoolean(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_PP_MaxPasswordAttempts.ToString())
                    {
                        Helpers.Settings.MaxPasswordAttempts = Convert.ToInt32(gp.Text);
                    }

                    if (gp.Scope == g_enm_GlobalParameters.OPT_GEN_ERPDirectJobDelimiter_Scanned.ToString())
                    {
                        Helpers.Settings.ScannedDelimiter = gp.Text;
                    }
                }
                btnLogin.IsEnabled = true;

            }
            else
            {
                // Not awaited because this method is synchronous, so the alert is shown while the
                // method returns.
                DisplayAlert("Server offline", "Server does not respond, try again later", "OK");
            }

        }

        /// <summary>
        /// Reads the first stored employee. If that employee is marked SendInformationtoElretix,
        /// sends its lock status to the server. Any exception shows the offline alert and disables
        /// the login button.
        /// </summary>
        private async void LoadEmployeeInformation()
        {
            try
            { 
                m_blEmployee.SelectTableEmployee();
                var employeeOffline = m_blEmployee.FindFirst();

                // This flag is set by ValidateEmployeeAsync when a lockout happens with no
                // internet. That way the lock reaches the server the next time this page opens
                // online.
                if (employeeOffline.SendInformationtoElretix)
                {
                    await m_blEmployee.UpdateLockedStatusWebService(employeeOffline);
                }
            }
            catch
            {
                await DisplayAlert("Server offline", "Server does not respond, try again later", "OK");
                btnLogin.IsEnabled = false;
            }
            
        }

        void btnGuardar_Click(object sender, EventArgs e)
        {

            // The returned task is not awaited, so the handler returns before the pop finishes.
            Navigation.PopAsync();
        }
              
        async void OnLoginButtonClicked(object sender, EventArgs e)
        {
            // Queues the login on the main thread and returns at once. The guard inside
            // processLogin still blocks overlapping runs.
            Device.BeginInvokeOnMainThread(() => {
                processLogin();
            });
            
        }

        /// <summary>
        /// Runs one login attempt under the stopFiringEvents guard, with a loading dialog shown.
        /// With no internet, it offers an offline login against the local employee table. Otherwise
        /// it asks the web service for the employee. Both paths end in ValidateEmployeeAsync.
        /// </summary>
        private async void processLogin()
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                UserDialogs.Instance.ShowLoading("Contacting server. Please wait...");
                Helpers.Settings.Error = string.Empty;              

                // ConfigureAwait(true) resumes on the captured context, so the UI controls read
                // afterwards are touched on the same thread.
                await Task.Delay(TimeSpan.FromMilliseconds(1000)).ConfigureAwait(true);
                beEmployee emp = new beEmployee();
                if (!connectivity.DoIHaveInternet())
                {
                    // Declining the offline option only hides the loading dialog.
                    if (await DisplayAlert("Network error connection", "Do you wan't to continue offline?", "Yes", "No"))
                    {
                        if (string.IsNullOrEmpty(employeeid.Text) || string.IsNullOrEmpty(password.Text))
                        {
                            await DisplayAlert(string.Empty, "Fields required", "OK");
                            UserDialogs.Instance.HideLoading();
                        }
                        else if (!m_blEmployee.IsTableEmptyAsync())
                        {
                            // Offline login is only offered when a row is already stored, meaning
                            // an earlier session on this device. The typed ID and password are
                            // trimmed before the local lookup, and the first matching row is then
                            // validated.
                            await m_blEmployee.GetEmployee(employeeid.Text.Trim(), password.Text.Trim(), true, true, true);
                            m_blEmployee.SelectOneTablebeEmployeeAsync(employeeid.Text.Trim());
                            emp = m_blEmployee.FindFirst();
                            await ValidateEmployeeAsync(emp);
                        }
                        else
                        {
                            await DisplayAlert("Error", "You haven't previously started session on this device", "OK");
                            UserDialogs.Instance.HideLoading();
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    // Both fields must be non-empty; otherwise no server call is made.
                    if (!string.IsNullOrEmpty(employeeid.Text) && !string.IsNullOrEmpty(password.Text))
                    {
                        emp = await m_blEmployee.GetEmployeeWebServiceAsync(employeeid.Text.Trim(), password.Text.Trim());
                        await ValidateEmployeeAsync(emp);
                    }
                    else
                    {       
                        await DisplayAlert(string.Empty, "Fields required", "OK");
                    }

                    // Hides the loading dialog on every online path. Offline paths hide it inside
                    // their own branches or in ValidateEmployeeAsync.
                    UserDialogs.Instance.HideLoading();
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Opens Register and then removes the page just below it. After the push, that page is
        /// this Login page, so going back from Register skips it.
        /// </summary>
        private async void OnServerButtonClicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                UserDialogs.Instance.HideLoading();
                await Navigation.PushAsync(new Register());
                Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                stopFiringEvents = false;
            }


        }

        /// <summary>
        /// Asks for one position, waiting up to 10000 ms with DesiredAccuracy 50. The coordinates
        /// are kept only in local variables. Any exception is written to the exception log under
        /// the name held in sp.
        /// </summary>
        private async void checkGPSPermission()
        {
            sp = "checkGPSPermission";
            string latitude = string.Empty;
            string longitude = string.Empty;

            UserDialogs.Instance.HideLoading();
            try
            {
                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 50;
                var position = await locator.GetPositionAsync(10000);
                if (position != null)
                {
                    latitude = position.Latitude.ToString();
                    longitude = position.Longitude.ToString();
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Shows every stored exception message in turn. Each alert is awaited, so the next one
        /// appears only after the previous one is dismissed.
        /// </summary>
        private async void OnErrorButtonClicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                blExceptionLog m_blExceptionLog = new blExceptionLog();
                List<beExceptionLog> listerror = m_blExceptionLog.SelectTableExceptionLog();

                foreach (beExceptionLog ex in listerror)
                {
                    await showAlertAsync(ex.ExceptionMessage);
                }

                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Credentials match when the returned EmployeeId equals the typed ID (trimmed,
        /// case-insensitive) and the stored password equals CommonFunctions.Encrypt of the trimmed
        /// typed password. A null EmployeeId, as in an empty lookup result, goes straight to the
        /// failed-attempt branch.
        /// </summary>
        public async Task ValidateEmployeeAsync(beEmployee emp)
        {
            if (emp.EmployeeId != null && emp.EmployeeId.ToLower() == employeeid.Text.Trim().ToLower() && emp.Password == CommonFunctions.Encrypt(password.Text.Trim(), true))
            {

                // Access is checked before lock state, so an employee without app access gets that
                // message even when also locked.
                if (emp.MobileAppAccess == false)
                {
                    await DisplayAlert("Access denied", "Please see your supervisor to request access.", "OK");
                    return;

                }
                else if (emp.IsLocked == false)
                {
                    // Login succeeds only when both device IDs saved in Settings equal the
                    // employee's. The employee's settings are then stored, the row is saved as
                    // logged in, the attempt counter is reset and Options replaces this page.
                    if (Helpers.Settings.DeviceID1 == emp.DeviceID1 && Helpers.Settings.DeviceID2 == emp.DeviceID2 ) 
                    {
                        Helpers.Settings.Emp_Id = emp.Emp_IdElretix;
                        Helpers.Settings.Dept_Id = emp.Dept_Id;
                        Helpers.Settings.IsLoginIn = true;
                        Helpers.Settings.BudgetaryDepartment = emp.BudgetaryDepartment;
                        Helpers.Settings.HandPunchId = emp.HandPunchId;
                        Helpers.Settings.WorkOnClosedJobs = emp.WorkOnClosedJobs;
                        Helpers.Settings.WorkOnClosedOperations = emp.WorkOnClosedOperations;

                        Options page = new Options();
                        emp.LoggedIn = true;
                        // An empty table gets an insert; otherwise the stored row is updated. This
                        // row is what App and offline login read later.
                        if (m_blEmployee.IsTableEmptyAsync())
                        {
                            m_blEmployee.InsertTablebeemployee(emp);
                        }
                        else
                        {
                            m_blEmployee.UpdateTablebeemployee(emp);
                        }
                        Helpers.Settings.CurrentPasswordAttempts = 0;

                        UserDialogs.Instance.HideLoading();
                        
                        await Navigation.PushAsync(page);
                        // After the push, the page at Count - 2 is this Login page; removing it
                        // makes Options the page above the root.
                        Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);
                    }
                    else
                    {
                        // When the server holds no device IDs at all, the request is reset. The
                        // local IDs and AccessRequested are cleared, which makes App start on
                        // RequestForm, and RequestForm is pushed on top of this page. Any other
                        // mismatch means another device is registered, and login is refused.
                        if (emp.DeviceID1.Length == 0 && emp.DeviceID2.Length == 0)
                        {
                            RequestForm page = new RequestForm();
                            await DisplayAlert(string.Empty, "Need to resend access request.", "OK");
                            Helpers.Settings.DeviceID1 = string.Empty;
                            Helpers.Settings.DeviceID2 = string.Empty;
                            Helpers.Settings.AccessRequested = false;
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            await DisplayAlert("Locked", "Can't login on this device.", "OK");
                       }
                    }

                }
                else
                {
                    // The employee matched but is locked; the attempt counter is not changed.
                    await DisplayAlert("Locked", "Please see your supervisor to unlock your system status.", "OK");
                }

            }
            else
            {
                // A wrong attempt is counted only when Settings.Error is empty. Text there means
                // the server failed, and the offline alert is shown instead.
                if (Helpers.Settings.Error.Length == 0)
                {
                    Helpers.Settings.CurrentPasswordAttempts += 1;
                    // A MaxPasswordAttempts of 0 turns lockout off, although the counter still
                    // increases.
                    if (Helpers.Settings.MaxPasswordAttempts == 0 )
                    {
                        await DisplayAlert("Wrong credentials", "Please verify your information.", "OK");
                    } 
                    else if (Helpers.Settings.CurrentPasswordAttempts >= Helpers.Settings.MaxPasswordAttempts)
                    {                                                                    
                        // With a maximum of 3, the third wrong attempt makes the counter 3 and
                        // locks the account. The lock is always saved locally. With no internet,
                        // it is also flagged for LoadEmployeeInformation to send later; otherwise
                        // it is sent to the server at once. If the account is already locked, the
                        // counter returns to 0.
                        if (emp.IsLocked == false)
                        {
                            await DisplayAlert("Wrong credentials", "Please verify your information.", "OK");

                            if (!connectivity.DoIHaveInternet())
                            {
                                emp.IsLocked = true;
                                emp.SendInformationtoElretix = true;
                                m_blEmployee.UpdateTablebeemployee(emp);
                            }
                            else
                            {
                                emp.IsLocked = true;
                                m_blEmployee.UpdateTablebeemployee(emp);
                                await m_blEmployee.UpdateLockedStatusWebService(emp);
                            }
                        }
                        else
                        {
                            Helpers.Settings.CurrentPasswordAttempts = 0;
                            await DisplayAlert("Locked", "Please see your supervisor to unlock your system status.", "OK");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Wrong credentials", "Please verify your information.", "OK");
                    }
                }
                else
                {
                    await DisplayAlert("Server offline", "Server does not respond, try again later", "OK");
                }
            }
            // Runs after every branch, including those that already hid the dialog.
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Hides the login button and shows the overlay; removeLoading reverses all three changes.
        /// </summary>
        private void setLoading()
        {
            btnLogin.IsVisible = false;
            overlay.IsVisible = true;
            btnLogin.IsEnabled = false;
        }

        private void removeLoading()
        {
            btnLogin.IsEnabled = true;
            btnLogin.IsVisible = true;
            overlay.IsVisible = false;
        }

        /// <summary>
        /// Awaiting the dialog lets callers wait until the user dismisses it.
        /// </summary>
        public async Task showAlertAsync(string message)
        {
            await UserDialogs.Instance.AlertAsync(message);
        }
    }
}
