/*
 * Drives a tabbed page where the signed-in employee picks a calendar day, records attendance
 * sessions and the job sessions inside them, confirms them for sending, and pulls server changes
 * back into local storage. On construction the job picker is filled (LoadListAsync), the calendar
 * is marked once per session (InitializeCalendarClick) and the selected day is loaded
 * (CalendarDayClick, then LoadListView), while processSync runs without messages. The fields
 * lastSelected and m_AttSessionSelected, together with the id text fields attId, attIdElretix,
 * jobId and jobIdElretix, carry the record being edited from the loaders to the save handlers. A
 * save therefore reads ids that an earlier selection or reset wrote there. Saves reject
 * overlapping sessions through CommonFunctions, then update by server id, else by local id, else
 * insert. Many handlers share the stopFiringEvents flag, so a second tap during an awaited step
 * does nothing.
 */
using GalroTo.BusinessLogic;
using GalroTo.BusinessEntities;
using GalroTo.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Xml.Linq;
using XamForms.Controls;
using Acr.UserDialogs;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using GalroTo.Helpers;
using GalroTo.Models;
using ZXing.Net.Mobile.Forms;
using ZXing.Mobile;
using Plugin.Geolocator.Abstractions;
using Plugin.Geolocator;

namespace GalroTo.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OTCTabbed : TabbedPage
    {
        /// <summary>
        /// Day the calendar points at. The constructor, OnDayClick and AddAttendance set it, and it
        /// may carry a time of day. Its Date part is the base date for saves and the day for most
        /// queries and confirmations.
        /// </summary>
        DateTime lastSelected;
        /// <summary>
        /// Attendance sessions of the current employee, built by InitializeCalendarClick. The Where
        /// is left lazy, so each enumeration (as in LoadListView's AddJob rule) filters again
        /// against Settings.Emp_Id as it is at that moment.
        /// </summary>
        private IEnumerable<beAttendanceSession> attByEmpId;
        /// <summary>
        /// Attendance sessions of the loaded day, replaced by LoadListView and LoadListViewAsync.
        /// AddJobSessionAsync reads its first entry when attId is empty.
        /// </summary>
        List<beAttendanceSession> TodoAtt = new List<beAttendanceSession>();
        /// <summary>
        /// Job sessions from m_blJobSession.SelectAll, reloaded by the loaders. The job list is
        /// filtered from it by comparing AttSess_Id as a string with the chosen attendance id.
        /// OnDeleteAtt_Clicked checks it for child jobs without querying again.
        /// </summary>
        List<beJobSession> TodoJob = new List<beJobSession>();
        /// <summary>
        /// Attendance session that new or edited job sessions are attached to. LoadListView can set
        /// it to null when the day has no session, which is why SetTimeNextJob guards it.
        /// OnJobSaveClick may swap it for another unconfirmed session or a new one.
        /// </summary>
        beAttendanceSession m_AttSessionSelected = new beAttendanceSession();
        blExceptionLog ExLog = new blExceptionLog();
        /// <summary>
        /// Reentrancy flag. A guarded handler sets it on entry and clears it before leaving,
        /// including on early returns. While it is set, the text-changed handlers skip their
        /// trimming, so text written by code during a save or edit is left as is.
        /// </summary>
        private bool stopFiringEvents;
        /// <summary>
        /// Business objects for local storage and web-service calls. Each one is created with the
        /// page and reused by all handlers.
        /// </summary>
        blAttendanceSession m_blAttendanceSession = new blAttendanceSession();
        blJobSession m_blJobSession = new blJobSession();
        blJob m_blJob = new blJob();
        blJobRestriction m_blJobRestriction = new blJobRestriction();
        blOperation m_blOperation = new blOperation();
        blLocation m_blLocation = new blLocation();
        blMobileAppAttendanceSession m_blMobileAppAttendanceSession = new blMobileAppAttendanceSession();
        blMobileAppJobSession m_blMobileAppJobSession = new blMobileAppJobSession();
        /// <summary>
        /// Second exception logger. The scanner handler logs through this one, while the other
        /// handlers use ExLog.
        /// </summary>
        blExceptionLog Exlog = new blExceptionLog();
        Connectivity connectivity = new Connectivity();
        blBioHandPunchLog m_blBioHandPunchLog = new blBioHandPunchLog();
        CommonFunctions common = new CommonFunctions();
        /// <summary>
        /// Half a minute, so InitializeTimer's callback runs every 30 seconds.
        /// </summary>
        TimeSpan minutesTimer = TimeSpan.FromMinutes(0.5);
        /// <summary>
        /// OnBtnConfirmAllClicked fills latitude and longitude, and ProcessConfirmAtt writes them
        /// into the XML it sends. They start empty and keep their last values between
        /// confirmations. sp names the current step and is passed to the exception logger.
        /// </summary>
        string latitude = string.Empty, longitude = string.Empty, sp = string.Empty;
        /// <summary>
        /// Separator between the parts of a scanned barcode. It is also used to rebuild the job
        /// name that is matched against the job picker.
        /// </summary>
        private const string m_DELIMITER = "$";

        /// <summary>
        /// Parts of the last scanned barcode. processScannedString clears them before each parse,
        /// so parts a shorter code lacks stay empty.
        /// </summary>
        string m_scannedJob = string.Empty;
        string m_scannedLOT = string.Empty;
        string m_scannedSPLIT = string.Empty;
        string m_scannedSUB = string.Empty;
        string m_scannedOperation = string.Empty;
        string m_scannedString = string.Empty;

        /// <summary>
        /// Builds the page and loads the current day. The order matters: pickers and calendar marks
        /// exist before CalendarDayClick reads them, and the silent sync may later redraw the
        /// calendar.
        /// </summary>
        public OTCTabbed()
        {
            InitializeComponent();

            NavigationPage.SetTitleIcon(this, "logo2.png");

            calpicker.StartDate = DateTime.Now;
            calpicker.SelectedDate = DateTime.Now;
            lastSelected = DateTime.Now;
            // LoadListAsync is async void and returns at its first await. The job picker is filled
            // before that point, and the operation and location pickers are filled later, after
            // their web calls finish.
            LoadListAsync();
            InitializeCalendar();
            // The returned task is not awaited. With false, processSync shows no dialogs, and it
            // silently does nothing without internet.
            processSync(false);
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// enable switches the attendance fields between editable and read-only. reset clears them
        /// to lastSelected and the current time and empties the id fields, so the next save inserts
        /// a new session.
        /// </summary>
        public void ResetValuesAtt(bool enable, bool reset)
        {
            if (reset)
            {
                dp_clockin.Date = lastSelected;
                dp_clockout.Date = lastSelected;
                tp_clockin.Time = DateTime.Now.TimeOfDay;
                tp_clockout.Time = DateTime.Now.TimeOfDay;
                attId.Text = string.Empty;
                attIdElretix.Text = string.Empty;
                txt_noteAtt.Text = string.Empty;
            }
            dp_clockin.IsEnabled = enable;
            dp_clockout.IsEnabled = enable;
            tp_clockin.IsEnabled = enable;
            tp_clockout.IsEnabled = enable;
            // AddAtt is enabled whatever enable is. Process_OnBtnAddAttClicked turns it off
            // afterwards.
            AddAtt.IsEnabled = true;
            ConfirmAtt.IsEnabled = enable;
            txt_noteAtt.IsEnabled = enable;
            SaveAtt.IsEnabled = enable;
            CancelAtt.IsEnabled = enable;
        }

        /// <summary>
        /// On reset the job times are copied from the attendance pickers, and the ids are set to
        /// "-1". OnJobSaveClick parses jobIdElretix, so it must hold an integer. AddJob is only
        /// enabled while the form is not editable.
        /// </summary>
        public void ResetValuesJob(bool enable, bool reset)
        {
            if (reset)
            {
                jobpicker.SelectedItem = null;
                // Job times are copied from the attendance pickers first. The clock-in and
                // clock-out dates are reset to lastSelected only further down, so the copied
                // values come from before that reset.
                dp_jobstart.Date = dp_clockin.Date;
                tp_jobstart.Time = tp_clockin.Time;
                dp_jobstop.Date = dp_clockout.Date;
                tp_jobstop.Time = tp_clockout.Time;
                operationpicker.SelectedItem = -1;
                locationpicker.SelectedItem = -1;
                pickermode.SelectedItem = -1;
                txt_note.Text = string.Empty;
                txt_quantity.Text = string.Empty;
                dp_clockin.Date = lastSelected;
                dp_clockout.Date = lastSelected;
                jobId.Text = "-1";
                jobIdElretix.Text = "-1";
            }
            ScanCode.IsEnabled = enable;
            jobpicker.IsEnabled = enable;
            dp_jobstart.IsEnabled = enable;
            tp_jobstart.IsEnabled = enable;
            dp_jobstop.IsEnabled = enable;
            tp_jobstop.IsEnabled = enable;
            operationpicker.IsEnabled = enable;
            locationpicker.IsEnabled = enable;
            pickermode.IsEnabled = enable;
            txt_note.IsEnabled = enable;
            txt_quantity.IsEnabled = enable;
            AddJob.IsEnabled = !enable;
            SaveJob.IsEnabled = enable;
            CancelJob.IsEnabled = enable;
        }

        /// <summary>
        /// Rebuilds the calendar marks and then reloads the selected day. Callers use it after a
        /// save or sync so that both views show stored data.
        /// </summary>
        private void InitializeCalendar()
        {
            InitializeCalendarClick();
            CalendarDayClick();
        }

        /// <summary>
        /// Adds one SpecialDate per session on its clock-in date, so a day with several sessions
        /// gets several entries. An approved session is marked green; otherwise a confirmed one
        /// gets the confirmed image and any other the saved image.
        /// </summary>
        private void InitializeCalendarClick()
        {
            attByEmpId = m_blAttendanceSession.GetAttendanceSessionAsync(true);
            // Ordered by BaseDate, then IsConfirmed. Within a base date, unconfirmed sessions are
            // added to the calendar before confirmed ones.
            attByEmpId = attByEmpId.OrderBy(a => a.BaseDate).ThenBy(s => s.IsConfirmed).ToList();
            attByEmpId = attByEmpId.Where(a => a.Emp_Id == Settings.Emp_Id);

            ObservableCollection<SpecialDate> dates = new ObservableCollection<SpecialDate>();
            foreach (var item in attByEmpId)
            {
                var specialDate = new SpecialDate(item.ClockIn.Date);
                if (item.ApprovedDate != null)
                {
                    specialDate.BackgroundColor = Color.Green;
                }
                else if (item.IsConfirmed)
                {
                    specialDate.BackgroundImage = "Confirmed.png";
                }
                else
                {
                    specialDate.BackgroundImage = "Saved.png";
                }

                specialDate.Selectable = true;
                dates.Add(specialDate);
            }
            calpicker.SpecialDates = dates;
        }

        /// <summary>
        /// Copies a session's clock-in and clock-out, ids and note into the attendance form. A null
        /// session leaves the form untouched. A non-null one needs a ClockOut value, or .Value
        /// throws.
        /// </summary>
        private void PopulatedAtt(beAttendanceSession SelectedItem)
        {
            if (SelectedItem != null)
            {
                dp_clockin.Date = SelectedItem.ClockIn.Date;
                dp_clockout.Date = SelectedItem.ClockOut.Value;
                tp_clockin.Time = SelectedItem.ClockIn.TimeOfDay;
                tp_clockout.Time = SelectedItem.ClockOut.Value.TimeOfDay;
                attId.Text = SelectedItem.AttSess_Id.ToString();
                attIdElretix.Text = SelectedItem.AttSess_IdElretix.ToString();
                txt_noteAtt.Text = SelectedItem.Note;

                // LoadListView and ViewCell_Tapped later set ConfirmAtt again with their own
                // rules, so this value only lasts until then.
                ConfirmAtt.IsEnabled = true;
            }
        }

        /// <summary>
        /// Saves the attendance form. Times are cut to whole minutes, the existing sessions of
        /// lastSelected are loaded for the overlap check, and then the record is updated or
        /// inserted. A rejected or invalid save leaves storage unchanged.
        /// </summary>
        async void OnSaveClick(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                // Removing the remainder of ticks per minute drops seconds and fractions. For
                // example, 08:15:42.3 becomes 08:15:00.
                TimeSpan TimeIn = new TimeSpan(tp_clockin.Time.Ticks - (tp_clockin.Time.Ticks % TimeSpan.TicksPerMinute));
                TimeSpan TimeOut = new TimeSpan(tp_clockout.Time.Ticks - (tp_clockout.Time.Ticks % TimeSpan.TicksPerMinute));

                List<beAttendanceSession> allRecordsByDate = new List<beAttendanceSession>();
                beAttendanceSession attendanceSession = new beAttendanceSession();

                // The overlap check compares against the sessions stored for the selected day,
                // sorted by clock-out. It does not use the times now shown in the list.
                allRecordsByDate = m_blAttendanceSession.FindOneAttendanceSessionByDate(lastSelected.Date, true);
                allRecordsByDate = m_blAttendanceSession.SortByClockOut(allRecordsByDate);

                DateTime clockInDate = dp_clockin.Date + TimeIn;
                DateTime clockOutDate = dp_clockout.Date + TimeOut;
                // Equal clock-in and clock-out pass this check. A zero-length session also passes
                // the overlap test, because OverlappedRange counts touching ranges as not
                // overlapping.
                if (clockOutDate >= clockInDate)
                {
                    // An empty attId means a new session, and -1 is passed as the lookup id. The
                    // Elretix id is used only when the local id is negative and the record has a
                    // server id.
                    var attSess = m_blAttendanceSession.FindOneAttendanceSessionById(attId.Text.Length > 0 ? Convert.ToInt32(attId.Text) : -1);
                    // A session found with no local id but with a server id is looked up again by
                    // the server id from attIdElretix.
                    if (attSess.AttSess_Id < 0 && attSess.AttSess_IdElretix > 0)
                    {
                        attSess = m_blAttendanceSession.FindOneAttendanceSessionByElretixId(attIdElretix.Text.Length > 0 ? Convert.ToInt32(attIdElretix.Text) : -1);
                    }
                    // attendanceSession and attSess are one object. On an overlap, AddAttendance
                    // therefore moves lastSelected to the edited clock-in, not the stored one.
                    attendanceSession = attSess;
                    // ClockIn and ClockOut keep minute precision. OrigClockIn and OrigClockOut
                    // keep the picker values, which are already cut to whole minutes above.
                    attSess.ClockIn = new DateTime(clockInDate.Date.Year, clockInDate.Date.Month, clockInDate.Date.Day, clockInDate.TimeOfDay.Hours, clockInDate.TimeOfDay.Minutes, 0);
                    attSess.ClockOut = new DateTime(clockOutDate.Date.Year, clockOutDate.Date.Month, clockOutDate.Date.Day, clockOutDate.TimeOfDay.Hours, clockOutDate.TimeOfDay.Minutes, 0);
                    attSess.OrigClockIn = clockInDate;
                    attSess.OrigClockOut = clockOutDate;

                    if (common.VerifiedAttSessOverlapping(allRecordsByDate, attSess) == false)
                    {
                        // The calendar and the day are reloaded from storage before the alert, so
                        // the form shows the stored values again instead of the rejected edit.
                        InitializeCalendar();
                        AddAttendance(attendanceSession);
                        await DisplayAlert("Error...", "Date cannot contain overlapping attendance sessions! ", "OK");
                        // The flag has to be cleared before this early return. Otherwise every
                        // guarded handler would stay blocked.
                        stopFiringEvents = false;
                        return;
                    }
                    attSess.Emp_Id = Settings.Emp_Id;
                    attSess.Note = txt_noteAtt.Text;
                    attSess.IsActive = true;
                    attSess.Dept_Id = Settings.Dept_Id;
                    attSess.ChangedBy = Settings.Emp_Id;
                    // BaseDate is the calendar day, not the clock-in date. A session that runs
                    // past midnight still belongs to the selected day.
                    attSess.BaseDate = lastSelected.Date;
                    try
                    {
                        // A server id takes precedence: UpdateAttendance is used for it. A local
                        // id alone goes to UpdateTableAttendanceSession, and a record with neither
                        // id is inserted.
                        if (attSess.AttSess_IdElretix > 0)
                        {
                            m_blAttendanceSession.UpdateAttendance(attSess);
                        }
                        else if (attSess.AttSess_Id > 0)
                        {
                            m_blAttendanceSession.UpdateTableAttendanceSession(attSess);
                        }
                        else
                        {
                            m_blAttendanceSession.SaveAttendance(attSess);
                        }
                        InitializeCalendar();
                    }
                    catch (Exception ex)
                    {
                        // The error is logged under whatever step sp last named. Execution then
                        // continues, so the view is still reloaded below.
                        ExLog.HandleException(ex, sp);
                    }
                    AddAttendance(attSess);
                }
                else
                {
                    await DisplayAlert("Error", "Dates are invalid!", "OK");
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// FormatQuantityText writes Text, which raises this event again. The flag makes the nested
        /// call return at once.
        /// </summary>
        public void OnQuantityTextChanged(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                FormatQuantityText();
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Notes over 250 characters are cut to their first 249. Setting Text raises this handler
        /// again, and the flag stops that call.
        /// </summary>
        public void OnAttNoteTextChanged(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                if (txt_noteAtt.Text.Length > 250)
                {
                    txt_noteAtt.Text = txt_noteAtt.Text.Substring(0, 249);
                }
                stopFiringEvents = false;
            }
        }
        public void OnJobNoteTextChanged(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                if (txt_note.Text.Length > 250)
                {
                    txt_note.Text = txt_note.Text.Substring(0, 249);
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Moves the page to the session's clock-in, keeping its time of day. It then rebuilds the
        /// calendar marks and reloads that day; it does not save anything.
        /// </summary>
        private void AddAttendance(beAttendanceSession attSess)
        {
            lastSelected = attSess.ClockIn;
            InitializeCalendarClick();
            CalendarDayClick();
        }

        /// <summary>
        /// When the calendar reports no selected date, the previous day is kept and selected in the
        /// calendar again.
        /// </summary>
        private void OnDayClick(object sender, DateTimeEventArgs e)
        {
            lastSelected = calpicker.SelectedDate ?? lastSelected;
            calpicker.SelectedDate = calpicker.SelectedDate ?? lastSelected ;
           
            CalendarDayClick();
        }

        /// <summary>
        /// Clears both forms, leaving attendance editable and jobs read-only, and sets all times to
        /// now. Because attId is empty afterwards, LoadListView in calendar mode picks the day's
        /// last stored session.
        /// </summary>
        private void CalendarDayClick() {
            ResetValuesAtt(true, true);
            ResetValuesJob(false, true);
            dp_clockin.Date = lastSelected;
            tp_clockin.Time = DateTime.Now.TimeOfDay;
            dp_clockout.Date = lastSelected;
            tp_clockout.Time = DateTime.Now.TimeOfDay;
            dp_jobstart.Date = lastSelected;
            dp_jobstop.Date = lastSelected;
            tp_jobstart.Time = DateTime.Now.TimeOfDay;
            tp_jobstop.Time = DateTime.Now.TimeOfDay;
            LoadListView(dp_clockin.Date, true);
        }
        
        /// <summary>
        /// Loads the attendance and job sessions of the given date
        /// </summary>
        private void LoadListView(DateTime date, bool isCalendarClick)
        {
            bool isConfirmed = false;
            TimeSpan timeSpan = new TimeSpan(0, 0, 0);
            // dateStart is midnight and dateEnd is 23:59:59 of the same day. The job filters below
            // use both bounds, while the attendance filter uses dateStart alone.
            DateTime dateStart = date.Date + timeSpan;
            DateTime dateEnd = date.Date + timeSpan.Add(new TimeSpan(23, 59, 59));
            List<beAttendanceSession> UnconfirmedList = new List<beAttendanceSession>();

            TodoAtt = m_blAttendanceSession.FindOneAttendanceSessionByDate(date, false);
            UnconfirmedList = m_blAttendanceSession.SelectAllUnconfirmedRecordsByDate(date);
            // Sessions of the current employee starting at or after midnight are listed, and the
            // last such one is selected.
            TodoAttendance.ItemsSource = TodoAtt != null && TodoAtt.Any() ? TodoAtt.Where(a => a.ClockIn >= dateStart && a.Emp_Id == Settings.Emp_Id) : null;
            TodoAttendance.SelectedItem = TodoAtt.Where(a => a.ClockIn >= dateStart && a.Emp_Id == Settings.Emp_Id).LastOrDefault();

            // The complete job-session table is loaded. Jobs are filtered below in memory by
            // attendance id and day.
            TodoJob = m_blJobSession.SelectAll(true);
            if (TodoAttendance.SelectedItem != null)
            {
                isConfirmed = ((beAttendanceSession)TodoAttendance.SelectedItem).IsConfirmed;
            }
            else
            {
                isConfirmed = false;
            }

            var attSessId = (isCalendarClick && string.IsNullOrEmpty(attId.Text) ? TodoAtt.Any() ? TodoAtt.LastOrDefault().AttSess_Id.ToString() : "" :
                (string.IsNullOrEmpty(attId.Text) ? "" : attId.Text));


            // The list shows every job of that session, whatever its date. Selection and EditJob
            // count only jobs that start within the day and belong to the employee.
            TodoJobs.ItemsSource = TodoJob != null && TodoJob.Any() ? TodoJob.Where(a => a.AttSess_Id.ToString() == attSessId) : null;
            TodoJobs.SelectedItem = TodoJob.Where(a => a.Start >= dateStart && a.Start < dateEnd && a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId).LastOrDefault();
            EditJob.IsEnabled = TodoJob.Where(a => a.Start >= dateStart && a.Start < dateEnd && a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId).Count() > 0;

            m_AttSessionSelected = (beAttendanceSession)TodoAttendance.SelectedItem;
            PopulatedAtt(m_AttSessionSelected);
            PopulatedJobAsync((beJobSession)TodoJobs.SelectedItem);

            // The attendance form is editable only while the selected session is unconfirmed. The
            // job form stays read-only until Add or Edit is pressed.
            ResetValuesAtt(!isConfirmed, false);
            ResetValuesJob(false, false);

            // Confirm needs a selected session that is unconfirmed and has a selected job.
            ConfirmAtt.IsEnabled = !isConfirmed && TodoJobs.SelectedItem != null && m_AttSessionSelected != null;
            btnConfirmAll.IsEnabled = UnconfirmedList.Count > 0;
            // Jobs can be added only when the session is unconfirmed and attByEmpId holds a
            // session whose clock-in falls on lastSelected's date.
            AddJob.IsEnabled = isConfirmed == false ? (attByEmpId.Where(a => a.ClockIn.Date == lastSelected.Date).Count() > 0 ? true : false) : false;
            // This sets EditJob last, after PopulatedJobAsync, so it decides the button's final
            // state.
            EditJob.IsEnabled = (TodoJobs.SelectedItem != null ? !isConfirmed : false);

        }

        /// <summary>
        /// Computes the job duration from the pickers, with both times cut to whole minutes. For
        /// example, a start of 08:00:30 and a stop of 10:15:59 on the same date give 2:15:00. The
        /// result stays in a local variable.
        /// </summary>
        public void CalculateDurationJobs()
        {
            TimeSpan TimeStart = new TimeSpan(tp_jobstart.Time.Ticks - (tp_jobstart.Time.Ticks % TimeSpan.TicksPerMinute));
            TimeSpan TimeEnd = new TimeSpan(tp_jobstop.Time.Ticks - (tp_jobstop.Time.Ticks % TimeSpan.TicksPerMinute));
            TimeSpan totalTime = new TimeSpan((dp_jobstop.Date + TimeEnd).Ticks - (dp_jobstart.Date + TimeStart).Ticks);
        }

        /// <summary>
        /// Prepares an empty attendance form that starts after the day's last session, makes both
        /// attendance sections visible, and switches to the page at index 1.
        /// </summary>
        private void OnAddAttendance(object sender, EventArgs e)
        {
            Process_OnBtnAddAttClicked();
            contentAtt0.IsVisible = true;
            contentAtt1.IsVisible = true;
            CurrentPage = Children[1];
        }

        /// <summary>
        /// Opens an empty, editable job form whose times follow the session's last job, and
        /// switches to the page at index 2.
        /// </summary>
        private async void OnAddJob(object sender, EventArgs e)
        {
            ResetValuesJob(true, true);
            SetTimeNextJob();
            EditJob.IsEnabled = false;
            CurrentPage = Children[2];

            // The current picker source is filtered further to active jobs that are not
            // live-scanned. Repeated calls narrow the same list, and a removed job returns only
            // when ItemsSource is set again, for example by PopulatedJobAsync.
            jobpicker.ItemsSource = ((List<beJob>)jobpicker.ItemsSource).Where(a => a.liveScanned == false && a.isActive == true).ToList();
        }

        /// <summary>
        /// Context action on an attendance row. The id fields are set first, so LoadListViewAsync
        /// in non-calendar mode shows that session's jobs. The job times are then preset to the
        /// session's span before the jobs page is shown.
        /// </summary>
        private async void ViewJobSession_Clicked(object sender, System.EventArgs e)
        {
            var mi = ((MenuItem)sender);
            beAttendanceSession attSess = ((beAttendanceSession)mi.BindingContext);
            attId.Text = attSess.AttSess_Id.ToString();
            attIdElretix.Text = attSess.AttSess_IdElretix.ToString();
            await LoadListViewAsync(lastSelected, false);
            dp_jobstart.Date = attSess.ClockIn.Date;
            dp_jobstop.Date = attSess.ClockOut.Value.Date;
            tp_jobstart.Time = attSess.ClockIn.TimeOfDay;
            tp_jobstop.Time = attSess.ClockOut.Value.TimeOfDay;
            ResetValuesJob(false, false);
            EditJob.IsEnabled = attSess.IsConfirmed == false;
            AddJob.IsEnabled = attSess.IsConfirmed == false;
            CurrentPage = Children[2];
        }

        private void OnBtnAddAttClicked(object sender, EventArgs e)
        {
            Process_OnBtnAddAttClicked();
        }

        /// <summary>
        /// A new session starts where the day's last stored session ends, when one exists. It ends
        /// now.
        /// </summary>
        private void Process_OnBtnAddAttClicked()
        {
            ResetValuesAtt(true, true);
            beAttendanceSession attSess = m_blAttendanceSession.FindLastAttSess(lastSelected.Date);
            if (attSess.AttSess_Id > 0)
            {
                dp_clockin.Date = attSess.ClockOut.Value.Date;
                tp_clockin.Time = attSess.ClockOut.Value.TimeOfDay;
            }
            tp_clockout.Time = DateTime.Now.TimeOfDay;
            tp_clockout.Time = DateTime.Now.TimeOfDay;
            // Only times of day are compared, not dates. For example, a last session ending at
            // 14:30 and a current time of 13:00 give 14:30 for both.
            if (tp_clockout.Time < tp_clockin.Time)
            {
                tp_clockout.Time = tp_clockin.Time;
            }
            AddAtt.IsEnabled = false;
            ConfirmAtt.IsEnabled = false;
        }

        /// <summary>
        /// Confirms the selected session after the user agrees. Location is not read here, so the
        /// XML carries the coordinates left by the last confirm-all, or empty strings.
        /// </summary>
        private async void OnConfirmClick(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                var answer = await DisplayAlert(string.Empty, "Send records to Elretix for selected day?", "Confirm", "Cancel");
                if (answer)
                {
                    await ProcessConfirmAtt((beAttendanceSession)TodoAttendance.SelectedItem);
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Reads the location once, then confirms every unconfirmed session of lastSelected in
        /// turn.
        /// </summary>
        private async void OnBtnConfirmAllClicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                var answer = await DisplayAlert(string.Empty, "Send records to Elretix for selected day?", "Confirm", "Cancel");
                if (answer)
                {
                    UserDialogs.Instance.ShowLoading("Sending records...");
                    List<beAttendanceSession> confirmAttList = m_blAttendanceSession.SelectAllUnconfirmedRecordsByDate(lastSelected.Date);
                    // A read error stores "-1" and an unavailable location service stores "-2". A
                    // null position leaves the earlier values in place.
                    if (connectivity.IsLocationAvailable())
                    {
                        try
                        {
                            IGeolocator locator = CrossGeolocator.Current;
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
                            latitude = "-1";
                            longitude = "-1";
                        }
                    }
                    else
                    {
                        latitude = "-2";
                        longitude = "-2";
                    }

                    // Confirmation runs only when both coordinates hold text. This fails only if
                    // no value has ever been set, such as a first run with a null position.
                    if (latitude.Length > 0 && longitude.Length > 0)
                    {
                        foreach (var item in confirmAttList)
                        {
                            // Each ProcessConfirmAtt shows its own "Records synced" alert and
                            // hides the loading dialog. After the first session, the rest run
                            // without the loading indicator.
                            await ProcessConfirmAtt(item);
                        }
                    }
                    UserDialogs.Instance.HideLoading();
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Runs a sync with messages. The flag blocks other guarded handlers until the sync
        /// finishes.
        /// </summary>
        private async void OnBtnSyncClicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                await processSync(true);
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Synchronizes data from the server using the web service
        /// </summary>
        private async Task processSync(bool showMessages)
        {
            // The loading dialog and the 500 ms delay come before the connectivity check, so they
            // appear even when there is no network.
            if (showMessages)
            {
                UserDialogs.Instance.ShowLoading("Starting process...");
                await Task.Delay(TimeSpan.FromMilliseconds(500)).ConfigureAwait(true);
            }
            if (connectivity.DoIHaveInternet())
            {
                sp = "processSync";
                try
                {
                    // Settings.IsRunning also gates CheckAllLogsAsync, so the biometric export does
                    // not run during sync. The catch below resets it when an exception is thrown.
                    Settings.IsRunning = true;

                    // The window runs from ShowDataDaysBack days before today to ShowDataDaysNext
                    // days after, both at midnight. With 7 and 1 on a Wednesday afternoon, it is
                    // the previous Wednesday 00:00 to Thursday 00:00.
                    DateTime today = DateTime.Now;
                    DateTime nextDate = today.AddDays(Settings.ShowDataDaysNext).Date;
                    DateTime prevDate = today.AddDays(-Settings.ShowDataDaysBack).Date;
                    // Server records of this employee inside the window. Each is applied to its
                    // local mirror record and to its local attendance session.
                    List<beMobileAppAttendanceSession> checkUpdateAttSessionRecords = await m_blMobileAppAttendanceSession.SelectAllRecordsToUpdateWebService(prevDate, nextDate, Settings.Emp_Id, true);
                    int cont = 0;
                    if (showMessages)
                    {
                        UserDialogs.Instance.ShowLoading("Retrieving records from KB...");
                    }
                    foreach (var item in checkUpdateAttSessionRecords)
                    {
                        cont += 1;
                        if (showMessages)
                        {
                            UserDialogs.Instance.ShowLoading("Attendance: Updating record " + cont + " of " + checkUpdateAttSessionRecords.Count);
                        }
                        // Both lookups use the phone-side id, and both results are used without a
                        // null check.
                        beMobileAppAttendanceSession mobileApp = m_blMobileAppAttendanceSession.FindOne_ByMobileApp_AttSessId(item.Phone_AttSessId);
                        beAttendanceSession attSess = m_blAttendanceSession.FindOneAttendanceSessionByIdLocalDB(item.Phone_AttSessId);
                        DateTime clockin = default(DateTime);
                        DateTime clockout = default(DateTime);
                        string note = string.Empty;
                        bool isActive = true;

                        // The server values are copied onto the mirror record with UpdatePhone
                        // false, and the record is then saved through the web-service path.
                        mobileApp.ElretixAttSess_Id = item.ElretixAttSess_Id;
                        mobileApp.BaseDate = item.BaseDate;
                        mobileApp.ChangedDate = item.ChangedDate;
                        mobileApp.Details = item.Details;
                        mobileApp.IsActive = item.IsActive;
                        mobileApp.IsConfirmed = item.IsConfirmed;
                        mobileApp.Emp_Id = item.Emp_Id;
                        mobileApp.ElretixMobileApp_AttSess_Id = item.ElretixMobileApp_AttSess_Id;
                        mobileApp.UpdatePhone = false;
                        m_blMobileAppAttendanceSession.SaveMobileAttSessionWebService(mobileApp);

                        attSess.AttSess_IdElretix = item.ElretixAttSess_Id;

                        // XDocument.Elements returns only the root element, so this loop runs once
                        // when the root is named Attendance. For any other root it does not run,
                        // and the defaults above (default dates, empty note, active) are written.
                        XDocument doc = XDocument.Parse(mobileApp.Details);
                        foreach (var att in doc.Elements("Attendance"))
                        {
                            clockin = Convert.ToDateTime(att.Element("ClockIn").Value);
                            clockout = Convert.ToDateTime(att.Element("ClockOut").Value);
                            note = att.Element("Note").Value;
                            // IsActive is optional in the XML. When it is missing, the session
                            // stays active.
                            if (att.Element("IsActive") != null)
                            {
                                isActive = Convert.ToBoolean(att.Element("IsActive").Value);
                            }
                        }
                        attSess.ClockIn = clockin;
                        attSess.ClockOut = clockout;
                        attSess.Note = note;
                        attSess.IsActive = isActive;
                        // The local session is overwritten with the server's clock-in and
                        // clock-out, note and active flag, along with the server id set above.
                        m_blAttendanceSession.UpdateTableAttendanceSession(attSess);
                    }
                    if (showMessages)
                    {
                        UserDialogs.Instance.HideLoading();
                    }

                    // Same pass for job sessions. Their Details root must be named Job for its
                    // values to be read.
                    List<beMobileAppJobSession> checkUpdateJobSessionRecords = await m_blMobileAppJobSession.SelectAllRecordsToUpdateWebService(prevDate, nextDate, Settings.Emp_Id);
                    cont = 0;
                    foreach (var item in checkUpdateJobSessionRecords)
                    {
                        cont += 1;
                        if (showMessages)
                        {
                            UserDialogs.Instance.ShowLoading("Job Session: Updating record " + cont + " of " + checkUpdateJobSessionRecords.Count);
                        }
                        beMobileAppJobSession mobileApp = m_blMobileAppJobSession.FindOne_ByMobileApp_JobSessId(item.Phone_JobSessId);
                        beJobSession JobSess = m_blJobSession.FindOneJobSessionByIdLocalDB(item.Phone_JobSessId);
                        long job = -1;
                        DateTime start = default(DateTime);
                        DateTime stop = default(DateTime);
                        long operationId = -1;
                        long locationId = -1;
                        string operationName = string.Empty;
                        bool isComplete = false;
                        string mode = string.Empty;
                        decimal? qty = null;
                        string note = string.Empty;
                        bool isActive = true;

                        mobileApp.ElretixAttSess_Id = item.ElretixAttSess_Id;
                        mobileApp.Elretix_JobSessId = item.Elretix_JobSessId;
                        mobileApp.BaseDate = item.BaseDate;
                        mobileApp.ChangedDate = item.ChangedDate;
                        mobileApp.Details = item.Details;
                        mobileApp.IsActive = item.IsActive;
                        mobileApp.IsConfirmed = item.IsConfirmed;
                        mobileApp.Emp_Id = item.Emp_Id;
                        mobileApp.UpdatePhone = false;
                        m_blMobileAppJobSession.SaveMobileJobSessionWebService(mobileApp);

                        // Both server ids come from the mirror record, which was just filled from
                        // the server item.
                        JobSess.JobSess_IdElretix = mobileApp.Elretix_JobSessId;
                        JobSess.AttSess_IdElretix = mobileApp.ElretixAttSess_Id;
                        XDocument doc = XDocument.Parse(mobileApp.Details);
                        foreach (var att in doc.Elements("Job"))
                        {
                            job = Convert.ToInt64(att.Element("Job_Id").Value);
                            start = Convert.ToDateTime(att.Element("JobStart").Value);
                            stop = Convert.ToDateTime(att.Element("JobStop").Value);
                            operationId = Convert.ToInt64(att.Element("Oper_Id").Value);
                            operationName = att.Element("OperationName").Value;
                            isComplete = Convert.ToBoolean(att.Element("OperComplete").Value);
                            locationId = Convert.ToInt64(att.Element("Loc_Id").Value);
                            mode = att.Element("Mode").Value;
                            // An empty Quantity element is stored as null, not as zero.
                            qty = att.Element("Quantity").Value.Length == 0 ? null : (decimal?)Convert.ToDecimal(att.Element("Quantity").Value);
                            note = att.Element("Note").Value;
                            if (att.Element("IsActive") != null)
                            {
                                isActive = Convert.ToBoolean(att.Element("IsActive").Value);
                            }
                        }

                        JobSess.Job_Id = job;
                        JobSess.Start = start;
                        JobSess.Stop = stop;
                        JobSess.Oper_Id = operationId;
                        JobSess.OperationName = operationName;
                        JobSess.OperComplete = isComplete;
                        JobSess.Loc_Id = locationId;
                        JobSess.Mode = mode;
                        JobSess.Quantity = qty;
                        JobSess.Note = note;
                        JobSess.IsActive = isActive;
                        m_blJobSession.UpdateTableJobSession(JobSess);
                    }
                    if (showMessages)
                    {
                        UserDialogs.Instance.HideLoading();
                    }
                    // The flag is cleared on this path and in the catch, so a failed sync does not
                    // keep blocking CheckAllLogsAsync.
                    Settings.IsRunning = false;
                    // The calendar is redrawn only when the server returned at least one
                    // attendance or job record.
                    if (checkUpdateJobSessionRecords.Count > 0 || checkUpdateAttSessionRecords.Count > 0)
                    {
                        InitializeCalendar();
                    }
                    if (showMessages)
                    {
                        await DisplayAlert("", "Records updated", "OK");
                    }
                }
                catch (Exception ex)
                {
                    ExLog.HandleException(ex, sp);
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
        }

        /// <summary>
        /// Returns false when some local attendance session has an odd number of biometric punches
        /// and one of them has AtteSess_IdElretix below zero. For example, three punches with one
        /// at -1 give false, and two punches are not checked. Without internet it returns true
        /// without looking.
        /// </summary>
        public async Task<bool> CheckProcessedRecord(bool showAlert)
        {
            List<beAttendanceSession> lstAttendances = new List<beAttendanceSession>();
            List<beBioHandPunchLog> lstBiometrics = new List<beBioHandPunchLog>();
            lstAttendances = m_blAttendanceSession.SelectAll(false);
            if (connectivity.DoIHaveInternet())
            {
                foreach (var item in lstAttendances)
                {
                    lstBiometrics = m_blBioHandPunchLog.SelectOneTablebeBioHandPunchLogByAttSess(item.AttSess_Id);
                    if (lstBiometrics.Count > 0 && (lstBiometrics.Count % 2) != 0)
                    {
                        foreach (var glog in lstBiometrics)
                        {
                            if (glog.AtteSess_IdElretix < 0)
                            {
                                if (showAlert)
                                {
                                    await DisplayAlert("", "Previous record hasn't been processed yet", "OK");
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sends one attendance session and its jobs through the mobile-app web-service records,
        /// then marks the session confirmed locally and refreshes the page.
        /// </summary>
        private async Task ProcessConfirmAtt(beAttendanceSession AttObj)
        {
            beMobileAppAttendanceSession mobileApp = m_blMobileAppAttendanceSession.FindOne_ByMobileApp_AttSessId(AttObj.AttSess_Id);

            int jobSequence = 0;
            // OrigClockIn and OrigClockOut are written from ClockIn and ClockOut. Commas in the
            // coordinates become dots, so "45,12" is sent as "45.12".
            XDocument data = new XDocument(
                new XElement("Attendance", new XElement("ClockIn", AttObj.ClockIn),
                new XElement("ClockOut", AttObj.ClockOut),
                new XElement("OrigClockIn", AttObj.ClockIn),
                new XElement("OrigClockOut", AttObj.ClockOut),
                new XElement("Note", AttObj.Note),
                new XElement("BaseDate", AttObj.BaseDate),
                new XElement("Emp_Id", AttObj.Emp_Id),
                new XElement("Latitude", latitude.Replace(",", ".")),
                new XElement("Longitude", longitude.Replace(",", "."))));

            mobileApp.Emp_Id = Settings.Emp_Id;
            mobileApp.ChangedBy = Settings.Emp_Id;
            // BaseDate comes from lastSelected, not from the session. Confirm-all takes its
            // sessions from that same day.
            mobileApp.BaseDate = lastSelected.Date;
            mobileApp.ChangedDate = DateTime.Now;
            mobileApp.Details = data.ToString();
            mobileApp.IsConfirmed = true;
            mobileApp.Phone_AttSessId = AttObj.AttSess_Id;
            // The server id is carried over so the service can relate this record to an existing
            // one; a new session keeps its id as stored.
            mobileApp.ElretixAttSess_Id = AttObj.AttSess_IdElretix;
            await m_blMobileAppAttendanceSession.SaveMobileAttSessionWebService(mobileApp);

            // Jobs are sent one at a time, each awaited, in the order FindOneByAttSess returns
            // them.
            List<beJobSession> lstJobSession = m_blJobSession.FindOneByAttSess(AttObj.AttSess_Id, true);
            foreach (var item in lstJobSession)
            {
                jobSequence += 1;
                beMobileAppJobSession mobileAppJobSession = m_blMobileAppJobSession.FindOne_ByMobileApp_JobSessId(item.JobSess_Id);
                // Unlike the attendance XML, the job XML writes the coordinates without replacing
                // commas.
                XElement job = new XElement("Job",
                    new XElement("Job_Id", item.Job_Id),
                    new XElement("BaseDate", item.BaseDate),
                    new XElement("JobStart", item.Start),
                    new XElement("JobStop", item.Stop),
                    new XElement("OrigJobStart", item.Start),
                    new XElement("OrigJobStop", item.Stop),
                    new XElement("Oper_Id", item.Oper_Id),
                    new XElement("OperationName", item.OperationName),
                    new XElement("OperComplete", item.OperComplete),
                    new XElement("Loc_Id", item.Loc_Id),
                    new XElement("Mode", item.Mode),
                    new XElement("Quantity", item.Quantity),
                    new XElement("Note", item.Note),
                    new XElement("Latitude", latitude),
                    new XElement("Longitude", longitude)
                );

                mobileAppJobSession.Emp_Id = Settings.Emp_Id;
                mobileAppJobSession.ChangedBy = Settings.Emp_Id;
                mobileAppJobSession.BaseDate = lastSelected.Date;
                mobileAppJobSession.Details = job.ToString();
                mobileAppJobSession.Phone_JobSessId = item.JobSess_Id;
                mobileAppJobSession.Phone_AttSessId = AttObj.AttSess_Id;
                mobileAppJobSession.IsConfirmed = true;
                mobileAppJobSession.Elretix_JobSessId = item.JobSess_IdElretix;
                await m_blMobileAppJobSession.SaveMobileJobSessionWebService(mobileAppJobSession);
            }
            // The session is marked confirmed locally only after every send has completed. An
            // exception from a send stops before this point, so the session stays unconfirmed.
            AttObj.IsConfirmed = true;
            m_blAttendanceSession.UpdateTableAttendanceSession(AttObj);
            // Passing false for enable locks the attendance form now that the session is
            // confirmed.
            ResetValuesAtt(!AttObj.IsConfirmed, false);
            AddJob.IsEnabled = false;
            EditJob.IsEnabled = false;
            btnConfirmAll.IsEnabled = false;
            await DisplayAlert(string.Empty, "Records synced", "OK");

            InitializeCalendar();
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Drops unsaved attendance edits: the selected session is copied back into the form and
        /// its day is reloaded. The form is then locked. Without a selection, the form is only
        /// locked.
        /// </summary>
        private void OnCancelAttClick(object sender, EventArgs e)
        {
            beAttendanceSession attSess = (beAttendanceSession)TodoAttendance.SelectedItem;
            PopulatedAtt(attSess);
            if (attSess != null)
            {
                AddAttendance(attSess);
            }
            ResetValuesAtt(false, false);
        }

        private void DateInAttChanged(object sender, EventArgs e)
        {
            ValidateDate();
        }

        private void ClockInAttChanged(object sender, EventArgs e)
        {
            ValidateDate();
        }

        private void DateOutAttChanged(object sender, EventArgs e)
        {
            ValidateDate();
        }
        private void ClockOutAttChanged()
        {
            ValidateDate();
        }
        /// <summary>
        /// Only colors the pickers and blocks nothing; OnSaveClick checks the order again. A
        /// clock-out date before the clock-in date turns the dates red. On the same date, a
        /// clock-out time before the clock-in time turns the times red, for example 10:00 in and
        /// 09:00 out.
        /// </summary>
        private void ValidateDate(){
            if (dp_clockout.Date < dp_clockin.Date)
            {
                dp_clockin.TextColor = Color.Red;
                dp_clockout.TextColor = Color.Red;
            }
            else
            {
                if (dp_clockin.Date == dp_clockout.Date)
                {
                    if (tp_clockout.Time < tp_clockin.Time)
                    {
                        dp_clockin.TextColor = Color.Black;
                        dp_clockout.TextColor = Color.Black;
                        tp_clockin.TextColor = Color.Red;
                        tp_clockout.TextColor = Color.Red;
                    }
                    else
                    {
                        dp_clockin.TextColor = Color.Black;
                        dp_clockout.TextColor = Color.Black;
                        tp_clockin.TextColor = Color.Black;
                        tp_clockout.TextColor = Color.Black;
                    }
                }
                else
                {
                    dp_clockin.TextColor = Color.Black;
                    dp_clockout.TextColor = Color.Black;
                    tp_clockin.TextColor = Color.Black;
                    tp_clockout.TextColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Fills the job picker from the local table without live-scanned jobs, then fills
        /// operations and locations from the web service. Mode starts with every value sorted by
        /// name, and the dependent pickers stay disabled until a job is chosen.
        /// </summary>
        private async void LoadListAsync()
        {
            var _allBeJob = m_blJob.SelectTableJob();
            jobpicker.ItemsSource = _allBeJob.Where(x => x.liveScanned == false).ToList();
            jobpicker.ItemDisplayBinding = new Binding("Name");

            operationpicker.IsEnabled = false;
            locationpicker.IsEnabled = false;
            pickermode.IsEnabled = false;

            var Operation = await m_blOperation.GetBeOperationWebServiceAsync();
            operationpicker.ItemsSource = Operation.ToList();
            operationpicker.ItemDisplayBinding = new Binding("Name");

            var Location = await m_blLocation.GetBeLocationWebServiceAsync();
            locationpicker.ItemsSource = Location.ToList();
            locationpicker.ItemDisplayBinding = new Binding("Name");

            //All the load source need for the mode
            pickermode.ItemsSource = Enum.GetValues(typeof(Mode)).Cast<Mode>().OrderBy(a => a.ToString()).ToList();

            ResetValuesJob(false, false);
            // The attendance table load is awaited; the job table load after it is not.
            await m_blAttendanceSession.SelectTableAttendanceSession();
            m_blJobSession.SelectTableJobSession();
        }

        private async void OnDeleteAtt_Clicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                var attObj = (beAttendanceSession)((MenuItem)sender).BindingContext;
                // attId is overwritten with the row's id, and the child-job test below compares
                // against it.
                attId.Text = attObj.AttSess_Id.ToString();
                if (attObj.IsConfirmed)
                {
                    await DisplayAlert("", "Attendance session already confirmed, it cannot be modified", "OK");
                }
                else
                {
                    if (TodoJob.Where(a => a.AttSess_Id.ToString() == attId.Text).Count() > 0)
                    {
                        await DisplayAlert("Attendance Session", "Job Sessions need to be deleted prior deleting attendance", "OK");
                    }
                    else
                    {
                        attObj.IsActive = false;
                        m_blAttendanceSession.UpdateTableAttendanceSession(attObj);
                    }
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Pushes the session with UpdateAttendance, moves the page to its clock-in, and reloads
        /// the calendar and the day with both forms reset.
        /// </summary>
        private void AddAttendanceAsync(beAttendanceSession attSess)
        {
            lastSelected = attSess.ClockIn;
            m_blAttendanceSession.UpdateAttendance(attSess);
            InitializeCalendarClick();
            ResetValuesAtt(false, false);
            ResetValuesJob(false, false);
            CalendarDayClick();
        }

        /// <summary>
        /// Soft-deletes a job by clearing IsActive, then stores it through the normal update path
        /// and refreshes the job list.
        /// </summary>
        private async void DeleteJobSession_Clicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                var jobObj = (beJobSession)((MenuItem)sender).BindingContext;
                jobObj.IsActive = false;
                await AddJobSessionAsync(jobObj);
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Same job-form preparation as OnAddJob, without switching tabs.
        /// </summary>
        private void OnBtnAddJobClicked(object sender, EventArgs e)
        {
            ResetValuesJob(true, true);
            SetTimeNextJob();
            EditJob.IsEnabled = false;
            jobpicker.ItemsSource = ((List<beJob>)jobpicker.ItemsSource).Where(a => a.liveScanned == false && a.isActive == true).ToList();
        }

        /// <summary>
        /// Presets job times: the start follows the stop of the session's last stored job, and the
        /// stop is now on lastSelected's date. A null selection is replaced by a new empty session,
        /// which remains in m_AttSessionSelected.
        /// </summary>
        private void SetTimeNextJob()
        {
            beJobSession jobObj = new beJobSession();
            if (m_AttSessionSelected == null)
            {
                m_AttSessionSelected = new beAttendanceSession();
            }
            jobObj = m_blJobSession.FindLastJobSess(m_AttSessionSelected.AttSess_Id);
            if (jobObj.JobSess_Id > 0)
            {
                dp_jobstart.Date = jobObj.Stop.Value.Date;
                tp_jobstart.Time = jobObj.Stop.Value.TimeOfDay;
            }
            dp_jobstop.Date = lastSelected.Date;
            tp_jobstop.Time = DateTime.Now.TimeOfDay;
            // As in the attendance form, only times of day are compared. A stop earlier than the
            // start is raised to the start.
            if (tp_jobstop.Time < tp_jobstart.Time)
            {
                tp_jobstop.Time = tp_jobstart.Time;
            }
        }

        /// <summary>
        /// Loads the selected job into the form for editing, unless the selected attendance session
        /// has ApprovedBy set. A selected attendance session is required for the cast.
        /// </summary>
        private async void EditJob_Clicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                if (((beAttendanceSession)TodoAttendance.SelectedItem).ApprovedBy != null)
                {
                    await DisplayAlert("Attendance Session", "You can't edit approved attendance session", "OK");
                }
                else
                {
                    EditJobAsync((beJobSession)TodoJobs.SelectedItem);
                    EditJob.IsEnabled = false;
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Fills the job form from a stored job session. It sets the flag itself, so the picker
        /// events raised while filling do not run their guarded handlers.
        /// </summary>
        private async void EditJobAsync(beJobSession JobObj)
        {
            stopFiringEvents = true;
            jobId.Text = JobObj.JobSess_Id.ToString();
            jobIdElretix.Text = JobObj.JobSess_IdElretix.ToString();
            attId.Text = JobObj.AttSess_Id.ToString();
            attIdElretix.Text = JobObj.AttSess_IdElretix.ToString();

            //load the job picker
            var job = ((List<beJob>)jobpicker.ItemsSource).Where(a => a.Job_IdElretix == JobObj.Job_Id && a.liveScanned == false || a.Job_IdElretix == JobObj.Job_Id).FirstOrDefault();
            jobpicker.SelectedItem = job;
            // Rebuilds the operation and mode sources for the chosen job. This must come before
            // the operation is selected, because replacing ItemsSource would drop the selection.
            JobPickerSelectedIndexChangedAsync();
            dp_jobstart.Date = JobObj.Start.Date;
            tp_jobstart.Time = JobObj.Start.TimeOfDay;
            dp_jobstop.Date = JobObj.Stop.Value.Date;
            tp_jobstop.Time = JobObj.Stop.Value.TimeOfDay;

            //load the operation picker
            var operation = ((List<beOperation>)operationpicker.ItemsSource).Where(a => a.Oper_IdElretix == JobObj.Oper_Id).FirstOrDefault();
            operationpicker.SelectedItem = operation;
            // This rebuilds the location source and selects index 0, so the stored location has to
            // be selected after it, as below.
            OperationPickerSelectedIndexChangedAsync();

            //load the location picker
            var location = ((List<beLocation>)locationpicker.ItemsSource).Where(a => a.Loc_IdElretix == JobObj.Loc_Id && a.liveScanned == false || a.Loc_IdElretix == JobObj.Loc_Id).FirstOrDefault();
            locationpicker.SelectedItem = location;
            // Mode is matched by enum name within the current mode list. A name missing from that
            // list, such as Run for a job that offers only Indirect, leaves no selection.
            pickermode.SelectedItem = ((List<Mode>)pickermode.ItemsSource).Where(a => Enum.GetName(typeof(Mode), a) == JobObj.Mode).FirstOrDefault();
            txt_note.Text = JobObj.Note;
            txt_quantity.Text = JobObj.Quantity.ToString();
            // The job form becomes editable and the attendance form is locked.
            ResetValuesJob(true, false);
            ResetValuesAtt(false, false);
            stopFiringEvents = false;
        }

        /// <summary>
        /// Drops unsaved job edits. Reloading the selected session's day resets the job selection,
        /// and the form is then refilled from that selection and locked.
        /// </summary>
        private async void OnBtnCancelJobClicked(object sender, EventArgs e)
        {
            if (TodoAttendance.SelectedItem != null)
            {
                AddAttendance((beAttendanceSession)TodoAttendance.SelectedItem);
            }
            PopulatedJobAsync((beJobSession)TodoJobs.SelectedItem);
            ResetValuesJob(false, false);
        }

        /// <summary>
        /// Contains no await, so all its work is done before the returned task completes.
        /// isCalendarClick works as in LoadListView, except that the first session is picked
        /// instead of the last.
        /// </summary>
        private async Task LoadListViewAsync(DateTime date, bool isCalendarClick)
        {
            TimeSpan timeSpan = new TimeSpan(0, 0, 0);
            DateTime dateStart = date.Date + timeSpan;
            DateTime dateEnd = date.Date + timeSpan.Add(new TimeSpan(23, 59, 59));

            TodoAtt = m_blAttendanceSession.FindOneAttendanceSessionByDate(date.Date, true);
            // Unlike LoadListView, this keeps only sessions that start inside the day, and selects
            // the first one.
            TodoAttendance.ItemsSource = TodoAtt != null && TodoAtt.Any() ? TodoAtt.Where(a => a.ClockIn >= dateStart && a.ClockIn < dateEnd && a.Emp_Id == Settings.Emp_Id) : null;
            TodoAttendance.SelectedItem = TodoAtt.Where(a => a.ClockIn >= dateStart && a.ClockIn < dateEnd && a.Emp_Id == Settings.Emp_Id).FirstOrDefault();

            var attSessId = (isCalendarClick && string.IsNullOrEmpty(attId.Text) ? TodoAtt.Any() ? TodoAtt.FirstOrDefault().AttSess_Id.ToString() : "" :
                (string.IsNullOrEmpty(attId.Text) ? "" : attId.Text));
            // Loads the job table with false, where LoadListView passes true. Both the list and
            // the selection require the job to start within the day.
            TodoJob = m_blJobSession.SelectAll(false);
            TodoJobs.ItemsSource = TodoJob != null && TodoJob.Any() ? TodoJob.Where(a => a.Start >= dateStart && a.Start < dateEnd && a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId) : null;
            TodoJobs.SelectedItem = TodoJob.Where(a => a.Start >= dateStart && a.Start < dateEnd && a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId).FirstOrDefault();

            PopulatedAtt((beAttendanceSession)TodoAttendance.SelectedItem);
            PopulatedJobAsync((beJobSession)TodoJobs.SelectedItem);

            // Confirm is enabled when any of the employee's sessions starts within the day,
            // whether or not it has jobs.
            ConfirmAtt.IsEnabled = TodoAtt.Where(a => a.ClockIn >= dateStart && a.ClockIn < dateEnd && a.Emp_Id == Settings.Emp_Id).Count() > 0;
            EditJob.IsEnabled = ((beAttendanceSession)TodoAttendance.SelectedItem).IsConfirmed == false && TodoJob.Where(a => a.Start >= dateStart && a.Start < dateEnd && a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId).Count() > 0;

            AddJob.IsEnabled = ((beAttendanceSession)TodoAttendance.SelectedItem).IsConfirmed == false;
        }

        /// <summary>
        /// Validates and saves the job form, rejecting overlaps within the selected session. A new
        /// attendance session is created first when none is available.
        /// </summary>
        private async void OnJobSaveClick(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                stopFiringEvents = true;
                if (attId == null || string.IsNullOrEmpty(attId.Text))
                {
                    if (m_AttSessionSelected == null || string.IsNullOrEmpty(m_AttSessionSelected.AttSess_Id.ToString()))
                    {
                        await DisplayAlert("Job Session", "You need select an Atendance Session", "OK");
                    }
                }

                // Checked in order: job, operation, location, then start not after stop. Equal
                // start and stop pass.
                if (jobpicker.SelectedIndex == -1 || jobpicker.SelectedItem == null)
                {
                    await DisplayAlert("Job Session", "You need add a Job", "OK");
                }
                else if (operationpicker.SelectedIndex == -1 || operationpicker.SelectedItem == null)
                {
                    await DisplayAlert("Job Session", "You need add an Operationb", "OK");
                }
                else if (locationpicker.SelectedIndex == -1 || locationpicker.SelectedItem == null)
                {
                    await DisplayAlert("Job Session", "You need add a Location", "OK");
                }
                else if (dp_jobstart.Date + tp_jobstart.Time > dp_jobstop.Date + tp_jobstop.Time)
                {
                    await DisplayAlert("Job Session", "Dates are invalid!", "OK");
                }
                else
                {
                    List<beJobSession> allRecordsByAttDate = new List<beJobSession>();
                    // Overlap is checked against the jobs stored for the selected session, sorted
                    // by clock-out.
                    allRecordsByAttDate = m_blJobSession.FindOneByAttSess(m_AttSessionSelected.AttSess_Id, false);
                    allRecordsByAttDate = m_blJobSession.SortByClockOut(allRecordsByAttDate);

                    beJobSession jobSession = new beJobSession();
                    var oldStart = new DateTime();
                    var oldStop = new DateTime();

                    // jobId holds "-1" for a new job. For an existing job, its stored times are
                    // kept so the form can be restored if the edit is rejected.
                    jobSession = m_blJobSession.SelectOneTablebeJobSessionById(Convert.ToInt64(jobId.Text));
                    if(jobSession.JobSess_Id > 0)
                    {
                        oldStart = jobSession.Start;
                        oldStop = jobSession.Stop.Value;
                    }

                    DateTime jobStartDate = dp_jobstart.Date + tp_jobstart.Time;
                    DateTime jobEndDate = dp_jobstop.Date + tp_jobstop.Time;
                    // Start and Stop are cut to whole minutes. OrigStart and OrigStop keep the
                    // picker values with seconds.
                    jobSession.Start = new DateTime(jobStartDate.Date.Year, jobStartDate.Date.Month, jobStartDate.Date.Day, jobStartDate.TimeOfDay.Hours, jobStartDate.TimeOfDay.Minutes, 0);
                    jobSession.Stop = new DateTime(jobEndDate.Date.Year, jobEndDate.Date.Month, jobEndDate.Date.Day, jobEndDate.TimeOfDay.Hours, jobEndDate.TimeOfDay.Minutes, 0);

                    if (common.VerifiedJobSessOverlapping(allRecordsByAttDate, jobSession) == false)
                    {
                        // Only an existing job has stored times to put back into the form.
                        if(jobSession.JobSess_Id > 0)
                        {
                            jobSession.Start = oldStart;
                            jobSession.Stop = oldStop;
                            PopulatedJobAsync(jobSession);
                        }
                        await DisplayAlert("Error...", "Date cannot contain overlapping job sessions! ", "OK");
                        stopFiringEvents = false;
                        return;
                    }

                    jobSession.OrigStart = jobStartDate;
                    jobSession.OrigStop = jobEndDate;
                    // jobIdElretix must hold an integer. ResetValuesJob sets it to "-1".
                    jobSession.JobSess_IdElretix = Convert.ToInt32(jobIdElretix.Text);
                    jobSession.Emp_Id = Settings.Emp_Id;
                    jobSession.BaseDate = lastSelected.Date;
                    // The job, operation and location are stored by their Elretix ids, and -1
                    // stands for no selection.
                    jobSession.Job_Id = ((beJob)jobpicker.SelectedItem) != null ? Convert.ToInt32(((beJob)jobpicker.SelectedItem).Job_IdElretix) : -1;
                    jobSession.JobName = ((beJob)jobpicker.SelectedItem) != null ? ((beJob)jobpicker.SelectedItem).Name : string.Empty;
                    jobSession.Oper_Id = ((beOperation)operationpicker.SelectedItem) != null ? Convert.ToInt32(((beOperation)operationpicker.SelectedItem).Oper_IdElretix) : -1;
                    jobSession.OperationName = ((beOperation)operationpicker.SelectedItem) != null ? ((beOperation)operationpicker.SelectedItem).Name : string.Empty;
                    jobSession.Loc_Id = ((beLocation)locationpicker.SelectedItem) != null ? ((beLocation)locationpicker.SelectedItem).Loc_IdElretix : -1;
                    jobSession.Note = txt_note.Text;
                    // Convert.ToDecimal parses with the current culture. FormatQuantityText has
                    // already removed signs and padded a leading dot.
                    jobSession.Quantity = String.IsNullOrEmpty(txt_quantity.Text) ? (Decimal?)null : Convert.ToDecimal(txt_quantity.Text);
                    jobSession.Mode = Enum.GetName(typeof(Mode), (Mode?)pickermode.SelectedItem);
                    jobSession.IsActive = true;
                    jobSession.Approve = false;
                    jobSession.Changed = true;
                    jobSession.ChangedBy = Settings.Emp_Id;
                    jobSession.Dept_Id = Settings.Dept_Id;
                    jobSession.BudgetaryDepartment = Settings.BudgetaryDepartment;
                    // The burden times are set to the same minute-precision span as the job.
                    jobSession.BurdenStart = jobSession.Start;
                    jobSession.BurdenStop = jobSession.Stop;

                    // A job cannot go into a confirmed session. The unconfirmed sessions of the
                    // day are sorted by clock-out, and the loop keeps the last one with a positive
                    // id. Without one, a new empty session is used.
                    if (m_AttSessionSelected.AttSess_Id > 0 && m_AttSessionSelected.IsConfirmed == true)
                    {
                        List<beAttendanceSession> lstAttSess = m_blAttendanceSession.FindAllAttendanceSessionByDateUnconfirmed(lastSelected.Date, false);
                        lstAttSess = m_blAttendanceSession.SortByClockOut(lstAttSess);
                        bool lastAttUnconfirmed = false;
                        foreach (var item in lstAttSess)
                        {
                            if (item.AttSess_Id > 0)
                            {
                                m_AttSessionSelected = item;
                                lastAttUnconfirmed = true;
                            }
                        }
                        if (lastAttUnconfirmed == false)
                        {
                            m_AttSessionSelected = new beAttendanceSession();
                        }
                    }
                    // With no session to attach to, a session spanning exactly the job's times is
                    // saved first. For example, a job from 08:00 to 10:00 creates an attendance
                    // session from 08:00 to 10:00.
                    if (m_AttSessionSelected.AttSess_Id == -1)
                    {
                        m_AttSessionSelected.OrigClockIn = jobSession.Start;
                        m_AttSessionSelected.ClockIn = jobSession.Start;
                        m_AttSessionSelected.OrigClockOut = jobSession.Stop;
                        m_AttSessionSelected.ClockOut = jobSession.Stop;
                        m_AttSessionSelected.Emp_Id = Settings.Emp_Id;
                        m_AttSessionSelected.BaseDate = lastSelected.Date;

                        m_blAttendanceSession.SaveAttendance(m_AttSessionSelected);
                        AddAttendance(m_AttSessionSelected);
                        InitializeCalendar();
                    }
                    jobSession.AttSess_Id = m_AttSessionSelected.AttSess_Id;
                    jobSession.AttSess_IdElretix = m_AttSessionSelected.AttSess_IdElretix;
                    // AddJobSessionAsync reloads the job list, and PopulatedJobAsync then shows
                    // the saved values in the locked form.
                    await AddJobSessionAsync(jobSession);
                    PopulatedJobAsync(jobSession);
                    ResetValuesJob(false, false);
                }
                stopFiringEvents = false;
            }
        }

        private async Task AddJobSessionAsync(beJobSession JobSession)
        {
            if(JobSession.JobSess_IdElretix > 0)
            {
                m_blJobSession.UpdateJobSession(JobSession);
            }

            if (JobSession.JobSess_IdElretix > 0)
            {
                m_blJobSession.UpdateJobSession(JobSession);
            }
            else if(JobSession.JobSess_Id > 0)
            {
                m_blJobSession.UpdateTableJobSession(JobSession);
            }
            else
            {
                m_blJobSession.SaveJobSession(JobSession);
            }
            m_blJobSession.FindOneByAttSess(m_AttSessionSelected.AttSess_Id, true);
            TodoJob = m_blJobSession.SelectAll(true);
            var attSessId = (string.IsNullOrEmpty(attId.Text) ? TodoAtt.Any() ? TodoAtt.FirstOrDefault().AttSess_Id.ToString() : "" :
                (string.IsNullOrEmpty(attId.Text) ? "" : attId.Text));
            TodoJobs.ItemsSource = TodoJob != null && TodoJob.Any() ? TodoJob.Where(a => a.AttSess_Id.ToString() == attSessId) : null;
            // The last of the employee's jobs in that session is selected, whatever its date.
            TodoJobs.SelectedItem = TodoJob.Where(a => a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId).LastOrDefault();
            EditJob.IsEnabled = TodoJob.Where(a => a.Emp_Id == Settings.Emp_Id && a.AttSess_Id.ToString() == attSessId).Count() > 0;
            // Confirm is enabled after every job save or delete, whatever the session's state.
            ConfirmAtt.IsEnabled = true;
            ResetValuesJob(false, false);
        }

        /// <summary>
        /// Cuts the text to 6 characters first and only then removes '-' and '+'. So "+123456"
        /// becomes "+12345" and then "12345", and ".5" becomes "0.5". Each assignment raises
        /// TextChanged, which the caller's flag absorbs.
        /// </summary>
        private void FormatQuantityText()
        {
            if (txt_quantity.Text.Length > 0)
            {
                if (txt_quantity.Text.Length > 6)
                {
                    txt_quantity.Text = txt_quantity.Text.Substring(0, 6);
                }
                if (txt_quantity.Text.Contains("-"))
                {
                    txt_quantity.Text = txt_quantity.Text.Replace("-", "");
                }
                if (txt_quantity.Text.Contains("+"))
                {
                    txt_quantity.Text = txt_quantity.Text.Replace("+", "");
                }
                if (txt_quantity.Text.Substring(0, 1) == ".")
                {
                    txt_quantity.Text = 0 + txt_quantity.Text;
                }
            }
            else
            {
                txt_quantity.Text = string.Empty;
            }
        }

        /// <summary>
        /// Fills the job form from a job session. When the job or operation is missing from its
        /// picker's source, the source is reloaded from the local tables so the stored value can
        /// still be shown. A null session disables Confirm instead.
        /// </summary>
        private async void PopulatedJobAsync(beJobSession SelectedItem)
        {
            if (SelectedItem != null)
            {
                jobId.Text = SelectedItem.JobSess_Id.ToString();
                attId.Text = SelectedItem.AttSess_Id.ToString();
                attIdElretix.Text = SelectedItem.AttSess_IdElretix.ToString();

                //load the job picker
                var job = ((List<beJob>)jobpicker.ItemsSource).Where(a => a.Job_IdElretix == SelectedItem.Job_Id && a.isActive == true).FirstOrDefault();
                if (job == null)
                {
                    var _allBeJob = m_blJob.SelectTableJob();
                    // Because && binds before ||, any job with the session's Job_Id matches. The
                    // full job table becomes the source, including live-scanned jobs.
                    job = _allBeJob.Where(a => a.Job_IdElretix == SelectedItem.Job_Id && a.isActive == true && a.liveScanned == false || a.Job_IdElretix == SelectedItem.Job_Id).FirstOrDefault();
                    jobpicker.ItemsSource = _allBeJob.ToList();
                }
                jobpicker.SelectedItem = job;
                dp_jobstart.Date = SelectedItem.Start.Date;
                tp_jobstart.Time = SelectedItem.Start.TimeOfDay;
                dp_jobstop.Date = SelectedItem.Stop.Value.Date;
                tp_jobstop.Time = SelectedItem.Stop.Value.TimeOfDay;

                //load the operation picker
                var operation = ((List<beOperation>)operationpicker.ItemsSource)?.Where(a => a.Oper_IdElretix == SelectedItem.Oper_Id).FirstOrDefault();
                if (operation == null)
                {
                    var _allBeOperation = m_blOperation.SelectTableOperation();
                    IEnumerable<beOperation> lst = new List<beOperation>();
                    operation = _allBeOperation.Where(a => a.Oper_IdElretix == SelectedItem.Oper_Id).FirstOrDefault();
                    if (jobpicker.SelectedItem != null)
                    {
                        if (!string.IsNullOrEmpty(((beJob)jobpicker.SelectedItem).Job_IdElretix.ToString()))
                        {
                            // The source becomes the job's active operations plus the stored
                            // operation, even if that one is inactive.
                            lst = _allBeOperation.Where(a => a.idJob == SelectedItem.Job_Id && a.isActive == true || a.Oper_IdElretix == SelectedItem.Oper_Id);
                        }
                    }
                    operationpicker.ItemsSource = lst.ToList();
                }
                operationpicker.SelectedItem = operation;

                //load the location picker
                var location = ((List<beLocation>)locationpicker.ItemsSource)?.Where(a => a.Loc_IdElretix == SelectedItem.Loc_Id).FirstOrDefault();
                locationpicker.SelectedItem = location;

                pickermode.SelectedItem = ((List<Mode>)pickermode.ItemsSource).Where(a => Enum.GetName(typeof(Mode), a) == SelectedItem.Mode).FirstOrDefault();
                txt_note.Text = SelectedItem.Note;
                txt_quantity.Text = SelectedItem.Quantity.ToString();
                EditJob.IsEnabled = true;
            }
            else
            {
                ConfirmAtt.IsEnabled = false;
            }
        }

        private void JobPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            JobPickerSelectedIndexChangedAsync();
        }

        /// <summary>
        /// Lists the active operations of the selected job, with the location picker following the
        /// operation picker's enabled state. With no job selected, both lists are empty and
        /// disabled.
        /// </summary>
        public void JobPickerSelectedIndexChangedAsync()
        {
            IEnumerable<beOperation> _allBeOperation = m_blOperation.SelectTableOperation_Active();
            IEnumerable<beOperation> lst = new List<beOperation>();
            if (((beJob)jobpicker.SelectedItem) != null)
            {
                if (!string.IsNullOrEmpty(((beJob)jobpicker.SelectedItem).Job_IdElretix.ToString()))
                {
                    lst = _allBeOperation.Where(a => a.idJob == ((beJob)jobpicker.SelectedItem).Job_IdElretix && a.isActive == true);
                }
            }
            operationpicker.ItemsSource = lst.ToList();
            operationpicker.ItemDisplayBinding = new Binding("Name");
            operationpicker.IsEnabled = lst.Count() > 0;
            locationpicker.IsEnabled = operationpicker.IsEnabled;

            // Direct jobs offer Run and SetUp in descending name order. Other jobs offer only
            // Indirect. Index 1 is then selected.
            pickermode.IsEnabled = ((beJob)jobpicker.SelectedItem) != null ? (!string.IsNullOrEmpty(((beJob)jobpicker.SelectedItem).Job_IdElretix.ToString()) && ((beJob)jobpicker.SelectedItem).isDirect == true ? true : false) : false;
            pickermode.ItemsSource = pickermode.IsEnabled == true ? Enum.GetValues(typeof(Mode)).Cast<Mode>().Where(a => a == Mode.Run || a == Mode.SetUp).OrderByDescending(a => a.ToString()).ToList() : Enum.GetValues(typeof(Mode)).Cast<Mode>().Where(a => a == Mode.Indirect).OrderBy(a => a.ToString()).ToList();
            pickermode.SelectedIndex = 1;
        }

        private void OperationPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            OperationPickerSelectedIndexChangedAsync();
        }

        /// <summary>
        /// Lists the active locations whose Loc_IdElretix equals the selected operation's
        /// Loc_IdElretix, and selects the first when any exist. With no operation selected, the
        /// picker is emptied and disabled.
        /// </summary>
        public async void OperationPickerSelectedIndexChangedAsync()
        {
            IEnumerable<beLocation> _allBeLocation = m_blLocation.SelectTableLocation_Active();
            IEnumerable<beLocation> lst = new List<beLocation>();
            if (((beOperation)operationpicker.SelectedItem) != null)
            {
                if (!string.IsNullOrEmpty(((beOperation)operationpicker.SelectedItem).Oper_IdElretix.ToString()))
                {
                    lst = _allBeLocation.Where(a => a.Loc_IdElretix == ((beOperation)operationpicker.SelectedItem).Loc_IdElretix && a.isActive == true);
                }
            }
            locationpicker.IsEnabled = lst.Count() > 0;
            locationpicker.ItemsSource = lst.ToList();
            locationpicker.ItemDisplayBinding = new Binding("Name");
            if (lst.Count() > 0)
            {
                locationpicker.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selecting an attendance row loads its jobs. A session with a server id matches jobs by
        /// AttSess_IdElretix, otherwise by local AttSess_Id, and the last match is selected.
        /// </summary>
        private async void ViewCell_Tapped(object sender, EventArgs e)
        {
            ViewCell viewCell = (ViewCell)sender;
            m_AttSessionSelected = (beAttendanceSession)viewCell.BindingContext;
            attId.Text = ((beAttendanceSession)viewCell.BindingContext).AttSess_Id.ToString();
            attIdElretix.Text = ((beAttendanceSession)viewCell.BindingContext).AttSess_IdElretix.ToString();

            TodoAttendance.SelectedItem = m_AttSessionSelected;
            TodoJob = m_blJobSession.SelectAll(false);
            if (m_AttSessionSelected.AttSess_IdElretix > 0)
            {
                TodoJobs.ItemsSource = TodoJob.Where(a => a.Emp_Id == Settings.Emp_Id && a.AttSess_IdElretix == m_AttSessionSelected.AttSess_IdElretix);
                TodoJobs.SelectedItem = TodoJob.Where(a => a.Emp_Id == Settings.Emp_Id && a.AttSess_IdElretix == m_AttSessionSelected.AttSess_IdElretix).LastOrDefault();
            }
            else
            {
                TodoJobs.ItemsSource = TodoJob.Where(a => a.Emp_Id == Settings.Emp_Id && a.AttSess_Id == m_AttSessionSelected.AttSess_Id);
                TodoJobs.SelectedItem = TodoJob.Where(a => a.Emp_Id == Settings.Emp_Id && a.AttSess_Id == m_AttSessionSelected.AttSess_Id).LastOrDefault();
            }
            
            PopulatedAtt(m_AttSessionSelected);
            PopulatedJobAsync((beJobSession)TodoJobs.SelectedItem);

            EditJob.IsEnabled = TodoJob.Where(a => a.Start >= m_AttSessionSelected.ClockIn && a.Start < m_AttSessionSelected.ClockOut && a.Emp_Id == Settings.Emp_Id && a.AttSess_Id == m_AttSessionSelected.AttSess_Id).Count() > 0;
            // The attendance form is editable only while the session is unconfirmed.
            ResetValuesAtt(m_AttSessionSelected.IsConfirmed == false, false);
            if (TodoJobs.SelectedItem != null)
            {
                ResetValuesJob(false, false);
            }
            else
            {
                // Without a job, the job form is also cleared, so it shows no values left from a
                // previously selected session.
                ResetValuesJob(false, true);
            }
            // Confirm needs an unconfirmed session with a selected job. The EditJob value set
            // below overrides the one computed above.
            ConfirmAtt.IsEnabled = m_AttSessionSelected.IsConfirmed == false && TodoJobs.SelectedItem != null && TodoAttendance.SelectedItem != null;
            AddJob.IsEnabled = m_AttSessionSelected.IsConfirmed == false;
            EditJob.IsEnabled = (TodoJobs.SelectedItem != null ? m_AttSessionSelected.IsConfirmed == false : false);
        }

        /// <summary>
        /// Selecting a job row fills the locked job form. Edit and Add are enabled only while the
        /// selected attendance session is unconfirmed.
        /// </summary>
        private async void ViewCell_Tapped_JobSession(object sender, EventArgs e)
        {
            beJobSession jobSession = (beJobSession)((ViewCell)sender).BindingContext;
            TodoJobs.SelectedItem = jobSession;
            jobId.Text = jobSession.JobSess_Id.ToString();
            jobIdElretix.Text = jobSession.JobSess_IdElretix.ToString();
            PopulatedJobAsync((beJobSession)jobSession);
            ResetValuesJob(false, false);
            EditJob.IsEnabled = ((beAttendanceSession)TodoAttendance.SelectedItem).IsConfirmed == false;
            AddJob.IsEnabled = ((beAttendanceSession)TodoAttendance.SelectedItem).IsConfirmed == false;
        }

        /// <summary>
        /// Settings.IsRunning keeps the biometric export and processSync from running at the same
        /// time. Export is called without await, and the flag is cleared once the call returns.
        /// </summary>
        public async void CheckAllLogsAsync()
        {
            if (!Helpers.Settings.IsRunning)
            {
                Settings.IsRunning = true;
                m_blBioHandPunchLog.Export();
                Settings.IsRunning = false;
            }
        }

        /// <summary>
        /// Every 30 seconds the connectivity check runs. Returning true keeps Device.StartTimer
        /// repeating.
        /// </summary>
        public void InitializeTimer()
        {
            Device.StartTimer(minutesTimer, () =>
            {
                connectivity.DoIHaveInternet();
                return true;
            });
        }

        /// <summary>
        /// Opens the camera scanner page and attaches the result handler after the page is pushed.
        /// The flag is cleared as soon as the page is shown, not when a code is read.
        /// </summary>
        public async void OnScanCodeButtonClicked(object sender, EventArgs e)
        {
            if (!stopFiringEvents)
            {
                try
                {
                    stopFiringEvents = true;
                    sp = "BarCode Scanner";
                    var options = new MobileBarcodeScanningOptions
                    {
                        AutoRotate = false,
                        TryHarder = true,
                        UseFrontCameraIfAvailable = false
                    };
                    var overlay = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    var scanPage = new ZXingScannerPage(options, overlay)
                    {
                        DefaultOverlayTopText = "Align the barcode within the frame",
                        DefaultOverlayBottomText = string.Empty,
                        DefaultOverlayShowFlashButton = true
                    };

                    await Navigation.PushAsync(scanPage);
                    scanPage.OnScanResult += (result) =>
                    {
                        // Stop scanning once we have a result
                        scanPage.IsScanning = false;
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            var running = false;
                            if (!running)
                            {
                                m_scannedString = result.Text;
                                await processScannedString(m_scannedString, running);
                                running = true;
                                await Navigation.PopAsync();
                                await DisplayAlert("Scanned Barcode", result.Text, "OK");
                                running = false;
                            }
                        });
                    };
                }
                catch (Exception ex)
                {
                    Exlog.HandleException(ex, sp);
                }
                stopFiringEvents = false;
            }
        }

        /// <summary>
        /// Splits a scanned code into job, lot, split, sub and operation, selects the matching job
        /// and operation, and with live scanning fetches missing ones from the web service. Any
        /// exception is shown as an alert.
        /// </summary>
        public async Task processScannedString(string scannedString, bool IsRunning)
        {
            try
            {
                if (!IsRunning)
                {
                    sp = "processScannedString";

                    // The first two characters are dropped before splitting, so the code must be
                    // at least two characters long.
                    string newString = scannedString.Substring(2).Trim();
                    string[] scannedParts = newString.Split(Convert.ToChar(m_DELIMITER));
                    int i = 0;
                    int j = 0;
                    // Counts the $ separators. The count picks the case below, so j + 1 parts must
                    // exist in scannedParts.
                    for (i = 0; i < newString.Length; i++)
                    {
                        if (newString.IndexOf(m_DELIMITER, i, 1) != -1)
                        {
                            j = j + 1;
                        }
                    }
                    m_scannedJob = string.Empty;
                    m_scannedLOT = string.Empty;
                    m_scannedSPLIT = string.Empty;
                    m_scannedSUB = string.Empty;
                    m_scannedOperation = string.Empty;
                    // For example, a trimmed code "123$7$2$1$OPX" has four separators: job 123,
                    // lot 7, split 2, sub 1, and operation "OP", because its last character is
                    // removed. With three separators, the last character of sub is removed
                    // instead.
                    switch (j)
                    {
                        case 1:
                            m_scannedJob = scannedParts[0];
                            m_scannedLOT = scannedParts[1];
                            break;
                        case 2:
                            m_scannedJob = scannedParts[0];
                            m_scannedLOT = scannedParts[1];
                            m_scannedSPLIT = scannedParts[2];
                            break;
                        case 3:
                            m_scannedJob = scannedParts[0];
                            m_scannedLOT = scannedParts[1];
                            m_scannedSPLIT = scannedParts[2];
                            m_scannedSUB = scannedParts[3].Substring(0, scannedParts[3].Length - 1);
                            break;
                        case 4:
                            m_scannedJob = scannedParts[0];
                            m_scannedLOT = scannedParts[1];
                            m_scannedSPLIT = scannedParts[2];
                            m_scannedSUB = scannedParts[3];
                            m_scannedOperation = scannedParts[4].Substring(0, scannedParts[4].Length - 1);
                            break;
                        default:
                            // With no separator or more than four, the whole scanned string,
                            // including its first two characters, is taken as the job.
                            m_scannedJob = m_scannedString;
                            break;
                    }
                    // The name always has three separators, even for missing parts. A code with
                    // only a lot gives "123$7$$".
                    var jobName = m_scannedJob + m_DELIMITER + m_scannedLOT + m_DELIMITER + m_scannedSPLIT + m_DELIMITER + m_scannedSUB;

                    beJob job = ((List<beJob>)jobpicker.ItemsSource).Where(a => a.Name == jobName && a.isActive == true).FirstOrDefault();
                    if (Helpers.Settings.LiveBarcodeScanning)
                    {
                        // The web lookup runs only with live scanning, and only when the job is
                        // missing locally or has no positive server id. The picker source is then
                        // reloaded from the local job table.
                        if (job == null || job.Job_IdElretix < 0)
                        {
                            job = await m_blJob.FindOneJobByName_FromWebService(jobName, Helpers.Settings.WorkOnClosedJobs, true);
                            jobpicker.ItemsSource = m_blJob.SelectAll(false);
                        }
                    }
                    // The job is selected by its position among the picker's displayed names. A
                    // name not in the list gives -1, which clears the selection.
                    int jobIndex = jobpicker.Items.IndexOf(jobName);
                    jobpicker.SelectedIndex = jobIndex;

                    // The operation is looked up by name in the operation list built when the job
                    // selection changed.
                    beOperation operation = ((List<beOperation>)operationpicker.ItemsSource).Where(a => a.Name == m_scannedOperation).FirstOrDefault();
                    if (Helpers.Settings.LiveBarcodeScanning && operation == null)
                    {
                        if (job.Job_IdElretix > 0)
                        {
                            var beOperations = await m_blOperation.GetOperationByJobId_FromWebService(job.Job_IdElretix, Helpers.Settings.WorkOnClosedOperations, true);
                            operation = beOperations.Where(a => a.idJob == job.Job_IdElretix && a.Name == m_scannedOperation).FirstOrDefault();
                            operationpicker.ItemsSource = beOperations;
                            operationpicker.IsEnabled = operationpicker.Items.Count > 0;
                            // The location of the matched operation is fetched from the web
                            // service; only the picker's item count is read here to enable it.
                            await m_blLocation.GetLocationById_FromWebService(operation.Loc_IdElretix, true);
                            locationpicker.IsEnabled = locationpicker.Items.Count > 0;
                        }
                    }
                    operationpicker.SelectedItem = operation;
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("", ex.Message, "OK");
            }
        }

        private void txt_noteAtt_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
