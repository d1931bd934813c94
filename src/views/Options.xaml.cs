/*
 * A Xamarin.Forms menu page for the signed-in employee. When it is built, and the device is
 * online, it refreshes the local job, operation and location tables from web service results. Its
 * sync routine sends attendance and job session records to the web service, then copies their
 * server ids and their XML details back into local rows. Its buttons open the About, OTC, Register
 * and Login pages. The click handlers share the stopFiringEvents flag, which blocks a second click
 * while one is still running, and the sp field, which names the running step for exception
 * logging.
 */
using Acr.UserDialogs;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Helpers;
using GalroTo.Models;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Threading.Tasks;
using SQLite;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroTo.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Options : ContentPage
    {
        /// <summary>
        /// Re-entrance guard checked by every click handler except the barcode one; processSync
        /// also sets and clears it.
        /// </summary>
        bool stopFiringEvents;
        private blEmployee m_blEmployee = new blEmployee();
        private blAttendanceSession m_blAttendanceSession = new blAttendanceSession();
        private blJobSession m_blJobSession = new blJobSession();
        private blBioHandPunchLog m_blBioHandPunchLog = new blBioHandPunchLog();
        private blMobileAppAttendanceSession m_blMobileAppAttendanceSession = new blMobileAppAttendanceSession();
        private blMobileAppJobSession m_blMobileAppJobSession = new blMobileAppJobSession();
        private blJob m_blJob = new blJob();
        private blJobRestriction m_blJobRestriction = new blJobRestriction();
        private blOperation m_blOperation = new blOperation();
        private blLocation m_blLocation = new blLocation();
        blExceptionLog Exlog = new blExceptionLog();
        /// <summary>
        /// Name of the step now running, set before each try block and passed with any caught
        /// exception to HandleException.
        /// </summary>
        string sp = string.Empty;

        Connectivity connectivity = new Connectivity();
        DB connection = new DB();

        public Options()
        {
            InitializeComponent();
            ReloadLocalDatabaseAsync();

            // Set Logo in the navigation bar
            NavigationPage.SetTitleIcon(this, "logo2.png");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Shows the sync button only when ConfirmRecords returns a non-empty list. Nothing is
        /// awaited, so the method runs straight through.
        /// </summary>
        async void CheckSyncRequiredAsync()
        {
            if(m_blBioHandPunchLog.ConfirmRecords().Count > 0)
            {
                btnSync.IsVisible = true;
            }
            else
            {
                btnSync.IsVisible = false;
            }
        }

        public void OnAboutButtonClicked(object sender, EventArgs e)
        {
            // PushAsync is not awaited, so the flag is cleared as soon as the push starts. It only
            // blocks clicks during that synchronous part.
            if (!this.stopFiringEvents)
            {
                this.stopFiringEvents = true;
                this.Navigation.PushAsync(new About(), true);
                this.stopFiringEvents = false;
            }
        }
        /// <summary>
        /// The try block only records the context name, so the catch has nothing here that can
        /// throw.
        /// </summary>
        public async Task OnBarCodeButtonClicked(object sender, WebNavigatingEventArgs e)
        {
            try
            {
                sp = "BarCode Scanner";
            }
            catch (Exception ex)
            {
                #region Exception Collector

                Exlog.HandleException(ex, sp);

                #endregion
            }
        }

        private async void OnSyncButtonClicked(object sender, EventArgs e)
        {
            if (!this.stopFiringEvents)
            {
                this.stopFiringEvents = true;
                // processSync clears stopFiringEvents itself before it returns, so the reset below
                // sets a value that is already false.
                await processSync();


                this.stopFiringEvents = false;
            }
        }

        /// <summary>
        /// showMessages controls the 500 ms pause and the alerts. With false, the loading dialog is
        /// still shown and hidden, but no "Records updated" or network alert appears.
        /// </summary>
        private async Task processSync(bool showMessages = true)
        {
            stopFiringEvents = true;
            UserDialogs.Instance.ShowLoading("Starting process...");

            if (showMessages)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(500)).ConfigureAwait(true);
            }
            if (connectivity.DoIHaveInternet())
            {
                sp = "processSync";
                try
                {
                    // Settings.IsRunning marks a pass in progress. It is cleared when both loops
                    // finish, or by the catch below when one throws; the exception is logged.
                    Settings.IsRunning = true;
                    // .Date cuts the time to midnight. With ShowDataDaysNext 2, ShowDataDaysBack 7
                    // and a current time of day 10 at 15:00, the window runs from day 3 00:00 to
                    // day 12 00:00.
                    DateTime nextDate = DateTime.Now.AddDays(Settings.ShowDataDaysNext).Date;
                    DateTime prevDate = DateTime.Now.AddDays(-Settings.ShowDataDaysBack).Date;

                    //Check Attendance Session Records to Update in my Web Services
                    List<beMobileAppAttendanceSession> checkUpdateAttSessionRecords = await m_blMobileAppAttendanceSession.SelectAllRecordsToUpdateWebService(prevDate, nextDate, Settings.Emp_Id, true);
                    // Counts records for the progress text, e.g. "Attendance: Updating record 3 of
                    // 12".
                    int currentRecord = 0;
                    UserDialogs.Instance.ShowLoading("Starting process...");
                    foreach (beMobileAppAttendanceSession attRecord in checkUpdateAttSessionRecords)
                    {
                        currentRecord++;
                        UserDialogs.Instance.ShowLoading("Attendance: Updating record " + currentRecord + " of " + checkUpdateAttSessionRecords.Count);
                        // Both lookups use the phone-side id: one for the mobile-app record that
                        // is sent, one for the local attendance row that gets the results.
                        beMobileAppAttendanceSession recordToUpdate = m_blMobileAppAttendanceSession.FindOne_ByMobileApp_AttSessId(attRecord.Phone_AttSessId);
                        beAttendanceSession attToUpdate = m_blAttendanceSession.FindOneAttendanceSessionByIdLocalDB(attRecord.Phone_AttSessId);
                        // These defaults are what gets written to the local row when Details has
                        // no Attendance root. A ClockIn of default(DateTime) is midnight of year
                        // 1.
                        DateTime clockIn = new DateTime();
                        DateTime clockOut = new DateTime();
                        string note = string.Empty;
                        // The server-side fields are copied from the listed record onto the stored
                        // one, and UpdatePhone is set false before the record is sent to the web
                        // service.
                        recordToUpdate.ElretixAttSess_Id = attRecord.ElretixAttSess_Id;
                        recordToUpdate.BaseDate = attRecord.BaseDate;
                        recordToUpdate.ChangedDate = attRecord.ChangedDate;
                        recordToUpdate.Details = attRecord.Details;
                        recordToUpdate.IsActive = attRecord.IsActive;
                        recordToUpdate.IsConfirmed = attRecord.IsConfirmed;
                        recordToUpdate.Emp_Id = attRecord.Emp_Id;
                        recordToUpdate.ElretixMobileApp_AttSess_Id = attRecord.ElretixMobileApp_AttSess_Id;
                        recordToUpdate.UpdatePhone = false;
                        await m_blMobileAppAttendanceSession.SaveMobileAttSessionWebService(recordToUpdate);
                        // attToUpdate comes from the local database by the phone-side id. If no local
                        // row exists for that id, this assignment fails and the rest of the pass is
                        // skipped; the catch below logs it.
                        attToUpdate.AttSess_IdElretix = attRecord.ElretixAttSess_Id;


                        //Check XML Details to update Attendance Record
                        XDocument doc = XDocument.Parse(recordToUpdate.Details);
                        // An XDocument has a single root, so this loop runs once when the root is
                        // named Attendance and otherwise not at all.
                        foreach (XElement el in doc.Elements("Attendance"))
                        {
                            // A missing ClockIn, ClockOut or Note child makes .Value throw. The
                            // text is parsed with the current culture. Either failure ends the
                            // pass in the catch below.
                            clockIn = Convert.ToDateTime(el.Element("ClockIn").Value);
                            clockOut = Convert.ToDateTime(el.Element("ClockOut").Value);
                            note = el.Element("Note").Value;
                        }
                        attToUpdate.ClockIn = clockIn;
                        attToUpdate.ClockOut = clockOut;
                        attToUpdate.Note = note;
                        m_blAttendanceSession.UpdateTableAttendanceSession(attToUpdate);
                    }

                    //Check Job Session Records to Update in my Web Services
                    List<beMobileAppJobSession> checkUpdateJobSessionRecords = await m_blMobileAppJobSession.SelectAllRecordsToUpdateWebService(prevDate,nextDate,Settings.Emp_Id);
                    // The counter restarts so the job progress text counts from 1 again.
                    currentRecord = 0;
                    foreach (beMobileAppJobSession jobRecord in checkUpdateJobSessionRecords)
                    {
                        currentRecord++;
                        UserDialogs.Instance.ShowLoading("Job Session: Updating record " + currentRecord + " of " + checkUpdateJobSessionRecords.Count);
                        beMobileAppJobSession recordJobToUpdate = m_blMobileAppJobSession.FindOne_ByMobileApp_JobSessId(jobRecord.Phone_JobSessId);
                        beJobSession jobSessToUpdate = m_blJobSession.FindOneJobSessionByIdLocalDB(jobRecord.Phone_JobSessId);
                        // Defaults of -1 and empty values are stored in the local row when Details
                        // has no Job root.
                        long Job_Id = -1;
                        DateTime Start = new DateTime();
                        DateTime Stop = new DateTime();
                        long Oper_Id = -1;
                        long Loc_Id = -1;
                        string Mode = string.Empty;
                        Decimal? Quantity = null;
                        string Note = string.Empty;
                        // The job record carries both the attendance session id and its own server
                        // id. Both are copied back onto the local job session after the save.
                        recordJobToUpdate.ElretixAttSess_Id = jobRecord.ElretixAttSess_Id;
                        recordJobToUpdate.Elretix_JobSessId = jobRecord.Elretix_JobSessId;
                        recordJobToUpdate.BaseDate = jobRecord.BaseDate;
                        recordJobToUpdate.ChangedDate = jobRecord.ChangedDate;
                        recordJobToUpdate.Details = jobRecord.Details;
                        recordJobToUpdate.IsActive = jobRecord.IsActive;
                        recordJobToUpdate.IsConfirmed = jobRecord.IsConfirmed;
                        recordJobToUpdate.Emp_Id = jobRecord.Emp_Id;
                        recordJobToUpdate.UpdatePhone = false;
                        await m_blMobileAppJobSession.SaveMobileJobSessionWebService(recordJobToUpdate);
                        jobSessToUpdate.JobSess_IdElretix = recordJobToUpdate.Elretix_JobSessId;
                        jobSessToUpdate.AttSess_IdElretix = recordJobToUpdate.ElretixAttSess_Id;

                        //Check XML Details to update Job Session
                        XDocument doc = XDocument.Parse(recordJobToUpdate.Details);
                        foreach (XElement el in doc.Elements("Job"))
                        {
                            Job_Id = Convert.ToInt64(el.Element("Job_Id").Value);
                            Start = Convert.ToDateTime(el.Element("JobStart").Value);
                            Stop = Convert.ToDateTime(el.Element("JobStop").Value);
                            Oper_Id = Convert.ToInt64(el.Element("Oper_Id").Value);
                            Loc_Id = Convert.ToInt64(el.Element("Loc_Id").Value);
                            Mode = el.Element("Mode").Value;
                            // Empty Quantity text gives null, so Convert.ToDecimal never sees "",
                            // which would throw. "<Quantity>12.5</Quantity>" gives 12.5, read with
                            // the current culture.
                            if (el.Element("Quantity").Value.Length == 0)
                            {
                                Quantity = null;
                            }
                            else
                            {
                                Quantity = Convert.ToDecimal(el.Element("Quantity").Value);
                            }
                            Note = el.Element("Note").Value;
                        }
                        jobSessToUpdate.Job_Id = Job_Id;
                        jobSessToUpdate.Start = Start;
                        jobSessToUpdate.Stop = Stop;
                        jobSessToUpdate.Oper_Id = Oper_Id;
                        jobSessToUpdate.Loc_Id = Loc_Id;
                        jobSessToUpdate.Mode = Mode;
                        jobSessToUpdate.Quantity = Quantity;
                        jobSessToUpdate.Note = Note;
                        m_blJobSession.UpdateTableJobSession(jobSessToUpdate);
                    }
                    // Reached only when both loops finish without throwing, so "Records updated"
                    // means every listed record was sent and stored.
                    Settings.IsRunning = false;

                    if (showMessages)
                    {
                        await DisplayAlert("", "Records updated", "OK");
                    }
                }
                catch (Exception ex)
                {
                    // Errors here are logged but not shown to the user. Records handled before the
                    // failure keep their saved changes; the remaining ones wait for the next pass.
                    Exlog.HandleException(ex, sp);
                    Settings.IsRunning = false;
                }
            }
            else
            {
                if (showMessages)
                {
                    await DisplayAlert("Network error", "Check your internet connection", "OK");
                }
            }

            // The flag is cleared and the dialog hidden on both the online and the offline paths,
            // also when an exception was caught above.
            stopFiringEvents = false;

            UserDialogs.Instance.HideLoading();
        }

        private async void OnOTCButtonClicked(object sender, EventArgs e)
        {
            if (!this.stopFiringEvents)
            {
                this.stopFiringEvents = true;
                UserDialogs.Instance.ShowLoading("Loading attendance records...");

                // The short pause lets the loading dialog draw before the OTC page is built.
                await Task.Delay(TimeSpan.FromMilliseconds(500)).ConfigureAwait(true);

                await this.Navigation.PushAsync(new OTCTabbed(), true); //true or false for animation,
                // This hides the back button on this Options page itself, seen when the user
                // returns to it.
                NavigationPage.SetHasBackButton(this, false);
                this.stopFiringEvents = false;
            }
        }

        private async void OnLogoutButtonClicked(object sender, EventArgs e)
        {
            if (!this.stopFiringEvents)
            {
                this.stopFiringEvents = true;

                // When not logged in, the handler only toggles the guard flag and does nothing
                // else.
                if (Settings.IsLoginIn)
                {
                    Settings.IsLoginIn = false;
                    beEmployee beEmp = new beEmployee();
                    // The return value of this lookup is discarded. The row that is changed is
                    // whatever FindFirst returns.
                    m_blEmployee.SelectOneTablebeEmployeeAsyncById(Settings.Emp_Id);
                    beEmp = m_blEmployee.FindFirst();
                    beEmp.LoggedIn = false;
                    m_blEmployee.UpdateTablebeemployee(beEmp);

                    // Path.Combine(DB.Folder, "elretix") opens a new connection to the local
                    // database file, which is closed again on the next line.
                    var databaseConn = new SQLiteConnection(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()));

                    databaseConn.Close();
                    // Login is pushed on top of the stack, so this page stays beneath it.
                    await Navigation.PushAsync(new Login());

                }

                this.stopFiringEvents = false;
            }
        }

        private async void OnChangeServerButtonClicked(object sender, EventArgs e)
        {
            if (!this.stopFiringEvents)
            {
                this.stopFiringEvents = true;
                // This pushes Register, then RemovePage drops the page just below it, this Options
                // page, so Register takes its place in the stack.
                await Navigation.PushAsync(new Register());
                // Count - 2 is the page just below the newly pushed Register. The stack must hold
                // at least two pages here.
                this.Navigation.RemovePage(this.Navigation.NavigationStack[this.Navigation.NavigationStack.Count - 2]);

                this.stopFiringEvents = false;
            }
        }

        #region LoadLocalDB

        /// <summary>
        /// This is called from the constructor without being awaited, so it runs alongside page
        /// setup; an exception it throws is logged and shown.
        /// </summary>
        private async Task ReloadLocalDatabaseAsync()
        {
            // Set before the try, so any exception from the three refreshes is logged under this
            // name.
            sp = "ReloadLocalDatabaseAsync";
            try
            {
                if (connectivity.DoIHaveInternet())
                {
                    // Each table is refreshed only when its clean call returns true; otherwise the
                    // web service for that table is not called.
                    if (m_blJob.CleanTablebeJob())
                    {
                        List<beJob> beJobResult = await m_blJob.GetBeJobWebServiceAsync();
                        foreach (beJob beJobSync in beJobResult)
                        {
                            // A lookup result whose server id is zero or less counts as absent,
                            // and only then is the row inserted. A job whose id is already stored
                            // is skipped.
                            if (m_blJob.SelectOneTablebeJobById(beJobSync.Job_IdElretix).Job_IdElretix <= 0)
                            {
                                m_blJob.InsertTablebeJob(beJobSync);
                            }
                        }
                    }

                    if (m_blOperation.CleanTablebeOperation())
                    {
                        var beOperationResults = await m_blOperation.GetBeOperationWebServiceAsync();
                        foreach (beOperation beOperationSync in beOperationResults)
                        {
                            if (m_blOperation.FindOneOperationByOperId(beOperationSync.Oper_IdElretix, false).Oper_IdElretix <= 0)
                            {
                                m_blOperation.InsertTablebeOperation(beOperationSync);
                            }
                        }
                    }

                    if (m_blLocation.CleanTablebeLocation())
                    {
                        var beLocationResults = await m_blLocation.GetBeLocationWebServiceAsync();
                        foreach (beLocation beLocationSync in beLocationResults)
                        {
                            if (m_blLocation.FindOneLocationByLocId(beLocationSync.Loc_IdElretix, false).Loc_IdElretix <= 0)
                            {
                                m_blLocation.InsertTablebeLocation(beLocationSync);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Exlog.HandleException(ex, sp);
                // Unlike processSync, this path shows the exception message to the user as well as
                // logging it.
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        #endregion


        #region HideOTCButton

        /// <summary>
        /// Hides and disables the OTC button so it cannot be tapped while loading.
        /// </summary>
        public void SetLoading()
        {
            btnOTC.IsVisible = false;
            btnOTC.IsEnabled = false;
        }

        /// <summary>
        /// Undoes SetLoading, enabling the OTC button before it is shown again.
        /// </summary>
        public void RemoveLoading()
        {
            btnOTC.IsEnabled = true;
            btnOTC.IsVisible = true;
        }
        #endregion
    }
}
