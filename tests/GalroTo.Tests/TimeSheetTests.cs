using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using Xunit;

namespace GalroTo.Tests
{
    /// <summary>
    /// The time sheet (OTCTabbed) on the phone stand-in against the server stand-in.
    /// </summary>
    [Collection("server")]
    public class TimeSheetTests
    {
        /// <summary>
        /// Gives the tests the server's Data, to read what the phone sent, and Edit, to change
        /// server rows partway through a test.
        /// </summary>
        readonly CompanyServerFixture server;
        /// <summary>
        /// Uses the same yyyy-MM-dd form that the "day" command takes and that the calendar prints
        /// for marked days.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>
        /// xUnit builds a new instance for every test, so the phone is wiped before each one.
        /// Parallel runs are disabled for the assembly, so no other test shares the state in the
        /// meantime.
        /// </summary>
        public TimeSheetTests(CompanyServerFixture server)
        {
            this.server = server;
            Phone.Wipe(server);
        }

        /// <summary>
        /// Concatenates the options screen output with the time sheet output so a caller can search
        /// both.
        /// </summary>
        static string Open()
        {
            return Phone.ToOptions() + Phone.Run("tap btnOTC");
        }

        /// <summary>
        /// Times are 24-hour HH:mm strings. In these tests the session lands on today: "08:00"
        /// becomes DateTime.Today plus 8 hours in the confirm test.
        /// </summary>
        static string AddAttendance(string clockIn, string clockOut)
        {
            return Phone.Run("tab 0", "tap CalAdd", "time tp_clockin " + clockIn, "time tp_clockout " + clockOut, "tap SaveAtt");
        }

        /// <summary>
        /// row, job and operation are zero-based indexes into the attendance list and the pickers.
        /// In the confirm test, job 0 with operation 1 is sent as Job_Id 101 and Oper_Id 202.
        /// </summary>
        static string AddJob(int row, int job, int operation, string start, string stop)
        {
            return Phone.Run("tab 1", "row TodoAttendance " + row, "menu TodoAttendance " + row + " Add Job Session",
                "pick jobpicker " + job, "pick operationpicker " + operation, "time tp_jobstart " + start, "time tp_jobstop " + stop, "tap SaveJob");
        }

        /// <summary>
        /// Writes straight to the local table without going through the screens. Hours are offsets
        /// from midnight of day, so a toHour of 26 gives a ClockOut of 02:00 on the following day.
        /// </summary>
        static beAttendanceSession StoreAttendance(DateTime day, int fromHour, int toHour)
        {
            var session = new beAttendanceSession { Emp_Id = 1, IsActive = true, BaseDate = day, ClockIn = day.AddHours(fromHour), ClockOut = day.AddHours(toHour) };
            new blAttendanceSession().InsertTableAttendanceSession(session);
            return session;
        }

        [Fact]
        public void OpeningMarksTheDaysWithSessionsAndFillsThePickers()
        {
            // The session is stored after reaching the options screen but before the time sheet
            // opens, so the calendar finds it when it loads.
            Phone.ToOptions();
            StoreAttendance(DateTime.Today.AddDays(-1), 8, 12);
            Phone.Run("tap btnOTC");
            Assert.Contains("marked: " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + " Saved.png", Phone.Run("show"));
            string jobs = Phone.Run("tab 2", "show");
            // Tab 2 lists the jobs by index and name, with "$" separators inside the job names.
            Assert.Contains("0 J100$L1$S1$", jobs);
            Assert.Contains("2 MEETING$$$", jobs);
        }

        [Fact]
        public void TappingADayShowsThatDaysSessions()
        {
            Phone.ToOptions();
            StoreAttendance(DateTime.Today.AddDays(-1), 6, 9);
            StoreAttendance(DateTime.Today, 13, 15);
            // The hours 22 to 26 make this session cross midnight, ending at 02:00 on the next
            // day.
            StoreAttendance(DateTime.Today.AddDays(-2), 22, 26);
            Phone.Run("tap btnOTC");
            string yesterday = Phone.Run("day " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), "tab 1", "show");
            Assert.Contains("1 rows", yesterday);
            // Rows show 12-hour times, so the 6-to-9 session reads as 06:00 AM to 09:00 AM.
            Assert.Contains("06:00 AM -  09:00 AM", yesterday);
            Assert.Contains("01:00 PM -  03:00 PM", Phone.Run("tab 0", "day " + Today, "tab 1", "show"));

            // A session that ends after midnight shows its jobs too.
            string night = Phone.Run("tab 0", "day " + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd"), "tab 1", "menu TodoAttendance 0 View Job Sesions", "show");
            Assert.DoesNotContain("[crash]", night);
            // Seeing the Add button listed shows that the jobs screen rendered for the session
            // that crosses midnight.
            Assert.Contains("AddJob (Button) [Add]\n", night);
        }

        [Fact]
        public void AttendanceSaveStoresAndRefusesOverlapsAndReversedTimes()
        {
            Open();
            AddAttendance("08:00", "12:00");
            Assert.Single(Phone.Table<beAttendanceSession>());
            // 11:00–13:00 overlaps 08:00–12:00 and is refused, while 12:00–13:00 only touches it
            // and is saved, so sessions may share an end point.
            Assert.Contains("[alert] Error...: Date cannot contain overlapping attendance sessions!", AddAttendance("11:00", "13:00"));
            AddAttendance("12:00", "13:00");
            Assert.Equal(2, Phone.Table<beAttendanceSession>().Count);
            // A clock out earlier than the clock in is refused, and the count stays at 2.
            Assert.Contains("[alert] Error: Dates are invalid!", AddAttendance("15:00", "14:00"));
            Assert.Equal(2, Phone.Table<beAttendanceSession>().Count);

            // Cancel puts back the last saved session, whose clock in is 12:00, and disables the
            // pickers.
            string restored = Phone.Run("tap CancelAtt", "show");
            Assert.Contains("tp_clockin (TimePicker): 12:00 [disabled]", restored);

            // 300 characters are typed but the note keeps only 249.
            Phone.Run("tap AddAtt", "type txt_noteAtt " + new string('n', 300));
            Assert.Contains("txt_noteAtt (Editor): \"" + new string('n', 249) + "\"", Phone.Run("show"));
        }

        [Fact]
        public void AttendanceRowShowsItsJobsAndItsMenuAddsViewsAndDeletes()
        {
            Open();
            AddAttendance("08:00", "10:00");
            AddAttendance("10:00", "12:00");
            AddJob(0, 0, 0, "08:00", "09:00");

            // Row 1 (10:00–12:00) shows no jobs because the 08:00–09:00 job was added under row 0.
            Assert.Contains("TodoJobs (ListView): 0 rows", Phone.Run("tab 1", "row TodoAttendance 1", "tab 2", "show"));
            Assert.Contains("TodoJobs (ListView): 1 rows", Phone.Run("tab 1", "menu TodoAttendance 0 View Job Sesions", "show"));
            // Row 0 still has a job, so deleting it is refused. Deleting row 1 only sets IsActive
            // to false: both rows remain, and ordered by ClockIn they read true, false.
            Assert.Contains("Job Sessions need to be deleted prior deleting attendance", Phone.Run("tab 1", "menu TodoAttendance 0 Delete"));
            Phone.Run("menu TodoAttendance 1 Delete");
            Assert.Equal(new[] { true, false }, Phone.Table<beAttendanceSession>().OrderBy(a => a.ClockIn).Select(a => a.IsActive).ToArray());
        }

        [Fact]
        public void ConfirmSendsTheSessionAndItsJobsAsXmlDetails()
        {
            Open();
            AddAttendance("08:00", "12:00");
            AddJob(0, 0, 1, "08:00", "09:30");
            Phone.Run("type txt_note x");
            // "yes" answers the confirmation prompt that ConfirmAtt raises.
            string screen = Phone.Run("tab 1", "row TodoAttendance 0", "tap ConfirmAtt", "yes");
            Assert.Contains("[alert] Records synced", screen);

            // Details holds an XML string whose ClockIn and ClockOut elements parse as DateTime.
            var attendance = XElement.Parse((string)server.Data["AttendanceSessions"][0]["Details"]);
            Assert.Equal(DateTime.Today.AddHours(8), (DateTime)attendance.Element("ClockIn"));
            Assert.Equal(DateTime.Today.AddHours(12), (DateTime)attendance.Element("ClockOut"));
            var job = XElement.Parse((string)server.Data["JobSessions"][0]["Details"]);
            // Job index 0 and operation index 1 arrive as ids 101 and 202, together with location
            // 302 and mode Run. The JobStop of 9.5 hours is the 09:30 entered.
            Assert.Equal("101", (string)job.Element("Job_Id"));
            Assert.Equal("202", (string)job.Element("Oper_Id"));
            Assert.Equal("302", (string)job.Element("Loc_Id"));
            Assert.Equal("Run", (string)job.Element("Mode"));
            Assert.Equal(DateTime.Today.AddHours(9.5), (DateTime)job.Element("JobStop"));
            Assert.True(Phone.Table<beAttendanceSession>().Single().IsConfirmed);
            // Once confirmed, the session can no longer be deleted.
            Assert.Contains("[alert] Attendance session already confirmed, it cannot be modified", Phone.Run("menu TodoAttendance 0 Delete"));
        }

        [Fact]
        public void ConfirmAllSendsTheDayWithTheGpsPositionOrMinusTwo()
        {
            Open();
            AddAttendance("08:00", "10:00");
            // The gps command sets the position before Confirm All, and the values are sent as
            // Latitude and Longitude text.
            Phone.Run("tab 0", "gps 45.5 -73.25", "tap btnConfirmAll", "yes");
            var first = XElement.Parse((string)server.Data["AttendanceSessions"][0]["Details"]);
            Assert.Equal("45.5", (string)first.Element("Latitude"));
            Assert.Equal("-73.25", (string)first.Element("Longitude"));

            AddAttendance("10:00", "11:00");
            // With GPS off, the Latitude sent is -2. The server row is at index 1 because the
            // first confirm already stored row 0.
            Phone.Run("tab 0", "gps off", "tap btnConfirmAll", "yes");
            var second = XElement.Parse((string)server.Data["AttendanceSessions"][1]["Details"]);
            Assert.Equal("-2", (string)second.Element("Latitude"));
            Assert.All(Phone.Table<beAttendanceSession>(), a => Assert.True(a.IsConfirmed));
        }

        [Fact]
        public void JobSaveNeedsJobOperationLocationAndOrderedTimesAndRefusesOverlap()
        {
            Open();
            AddAttendance("08:00", "12:00");
            Phone.Run("tab 1", "row TodoAttendance 0", "menu TodoAttendance 0 Add Job Session");
            // Save checks the fields in order (job, operation, location, then times), and each
            // alert appears only once the earlier fields are filled.
            Assert.Contains("[alert] Job Session: You need add a Job", Phone.Run("tap SaveJob"));
            Assert.Contains("[alert] Job Session: You need add an Operationb", Phone.Run("pick jobpicker 2", "tap SaveJob"));
            string indirect = Phone.Run("pick operationpicker 0", "show");
            // Picking operation 0 of job 2 fills location Office and locks the mode to Indirect.
            Assert.Contains("locationpicker (Picker): selected 0\n      0 Office", indirect);
            Assert.Contains("pickermode (Picker): selected 0 [disabled]\n      0 Indirect", indirect);
            // Setting the location picker to -1 clears the selection, which brings back the
            // location alert.
            Assert.Contains("[alert] Job Session: You need add a Location", Phone.Run("pick locationpicker -1", "tap SaveJob"));
            Assert.Contains("[alert] Job Session: Dates are invalid!", Phone.Run("pick locationpicker 0", "time tp_jobstart 10:00", "time tp_jobstop 09:00", "tap SaveJob"));

            // Job 0 offers the modes SetUp and Run.
            Assert.Contains("0 SetUp\n      1 Run", Phone.Run("pick jobpicker 0", "show"));
            // The quantity "-.5" is stored as 0.5 because the sign is dropped, as the plus-sign
            // case in the next test also shows.
            Phone.Run("pick operationpicker 0", "time tp_jobstart 08:00", "time tp_jobstop 09:00", "type txt_quantity -.5", "tap SaveJob");
            Assert.Equal(0.5m, Phone.Table<beJobSession>().Single().Quantity);
            // 08:30–10:00 overlaps the 08:00–09:00 job and is refused; 09:00–10:00 only touches it
            // and is saved.
            Assert.Contains("Date cannot contain overlapping job sessions!", AddJob(0, 0, 0, "08:30", "10:00"));
            AddJob(0, 0, 0, "09:00", "10:00");
            Assert.Equal(2, Phone.Table<beJobSession>().Count);
        }

        [Fact]
        public void QuantityKeepsSixCharactersWithoutSigns()
        {
            Open();
            AddAttendance("08:00", "12:00");
            Phone.Run("tab 1", "row TodoAttendance 0", "menu TodoAttendance 0 Add Job Session");
            // The seventh digit is dropped, and a leading plus sign is removed.
            Assert.Contains("txt_quantity (Entry): \"123456\"", Phone.Run("type txt_quantity 1234567", "show"));
            Assert.Contains("txt_quantity (Entry): \"12.5\"", Phone.Run("type txt_quantity +12.5", "show"));
        }

        [Fact]
        public void EditedJobIsSavedCancelRestoresAndAnApprovedSessionRefuses()
        {
            Open();
            AddAttendance("08:00", "12:00");
            AddJob(0, 0, 0, "08:00", "09:00");
            // The edit moves the stop time to 10:00 and changes the note, and both land on the
            // single stored row.
            Phone.Run("tap EditJob", "time tp_jobstop 10:00", "type txt_note longer", "tap SaveJob");
            var job = Phone.Table<beJobSession>().Single();
            Assert.Equal(DateTime.Today.AddHours(10), job.Stop);
            Assert.Equal("longer", job.Note);

            // Cancel returns the picker to the saved 10:00, and the table keeps 10:00 rather than
            // 11:00.
            Assert.Contains("tp_jobstop (TimePicker): 10:00 [disabled]", Phone.Run("tap EditJob", "time tp_jobstop 11:00", "tap CancelJob", "tab 2", "show"));
            Assert.Equal(DateTime.Today.AddHours(10), Phone.Table<beJobSession>().Single().Stop);

            // A job with its server id, selected by the day's list, keeps that id when saved.
            job = Phone.Table<beJobSession>().Single();
            // Sets the server id directly in the SQLite file, which is found by combining
            // DB.Folder with the database enum name. Launch and LogIn then restart the app so it
            // reads the changed row.
            job.JobSess_IdElretix = 55;
            new SQLite.SQLiteConnection(System.IO.Path.Combine(DB.Folder, GalroTo.Models.g_enm_DatabaseName.elretix.ToString()), true).Update(job);
            Phone.Launch();
            Phone.LogIn();
            Phone.Run("tap btnOTC", "tab 1", "row TodoAttendance 0", "tab 2", "tap EditJob", "tap SaveJob");
            // Saving the edited job keeps the server id 55 instead of clearing it.
            Assert.Equal(55, Phone.Table<beJobSession>().Single().JobSess_IdElretix);

            var attendance = Phone.Table<beAttendanceSession>().Single();
            // A nonzero ApprovedBy makes the session approved, which blocks the job edit below.
            attendance.ApprovedBy = 5;
            new blAttendanceSession().UpdateTableAttendanceSession(attendance);
            Phone.Launch();
            Phone.LogIn();
            Phone.Run("tap btnOTC", "tab 1", "row TodoAttendance 0", "tab 2");
            Assert.Contains("[alert] Attendance Session: You can't edit approved attendance session", Phone.Run("tap EditJob"));
        }

        [Fact]
        public void JobRowShowsTheJobAndItsMenuDeletesIt()
        {
            Open();
            AddAttendance("08:00", "12:00");
            AddJob(0, 0, 0, "08:00", "09:00");
            AddJob(0, 1, 0, "09:00", "10:00");
            Assert.Contains("jobpicker (Picker): selected 0", Phone.Run("row TodoJobs 0", "show"));
            Phone.Run("menu TodoJobs 0 Delete");
            Assert.Equal(new[] { false, true }, Phone.Table<beJobSession>().OrderBy(j => j.Start).Select(j => j.IsActive).ToArray());
        }

        [Fact]
        public void ScannedBarcodePicksTheJobAndOperation()
        {
            // Changes a global parameter on the server before the time sheet opens.
            server.Edit(d => d["GlobalParameters"][3]["Text"] = "False");
            Open();
            AddAttendance("08:00", "12:00");
            Phone.Run("tab 1", "row TodoAttendance 0", "menu TodoAttendance 0 Add Job Session");
            Assert.Contains("[page] ZXingScannerPage", Phone.Run("tap ScanCode"));
            string screen = Phone.Run("scan XXJ100$L1$S1$$OP20#", "show");
            Assert.Contains("[alert] Scanned Barcode: XXJ100$L1$S1$$OP20#", screen);
            // The scan selects job 0 and operation 1. A code for J400, which is not on the phone
            // here, leaves the job picker at -1.
            Assert.Contains("jobpicker (Picker): selected 0", screen);
            Assert.Contains("operationpicker (Picker): selected 1", screen);

            Phone.Run("tap ScanCode", "scan XXJ400$L1$$$OP30#");
            Assert.Contains("jobpicker (Picker): selected -1", Phone.Run("show"));
        }

        [Fact]
        public void LiveScanningFetchesAJobMissingFromThePhone()
        {
            // Adds operation OP25 for job 105 on the server. The live scan then fetches J400 as
            // job 105, appended as job picker index 3 with operations OP25 and OP30.
            server.Edit(d => d["Operations"].AsArray().Insert(5, JsonNode.Parse("{\"Oper_IdElretix\":207,\"Name\":\"OP25\",\"idJob\":105,\"Loc_IdElretix\":301,\"isDirect\":true,\"isActive\":true}")));
            Open();
            AddAttendance("08:00", "12:00");
            Phone.Run("tab 1", "row TodoAttendance 0", "menu TodoAttendance 0 Add Job Session", "tap ScanCode", "scan XXJ400$L1$$$OP30#");
            string screen = Phone.Run("show");
            Assert.Contains("3 J400$L1$$", screen);
            Assert.Contains("jobpicker (Picker): selected 3", screen);
            Assert.Contains("operationpicker (Picker): selected 1\n      0 OP25\n      1 OP30", screen);
            Assert.Contains("locationpicker (Picker): selected 0\n      0 Quality lab", screen);
            Phone.Run("time tp_jobstart 08:00", "time tp_jobstop 09:00", "tap SaveJob");
            // The saved job stores the server's job id, 105.
            Assert.Equal(105, Phone.Table<beJobSession>().Single().Job_Id);

            // The fetched job and operation stay on the phone, so the time sheet opens on that job.
            Phone.Launch();
            // The LogIn output is kept too, so a crash during login also fails the test.
            string reopened = Phone.LogIn() + Phone.Run("tap btnOTC", "tab 2", "show");
            Assert.DoesNotContain("[crash]", reopened);
            Assert.Contains("TodoJobs (ListView): 1 rows", reopened);
        }

        [Fact]
        public void SyncFromTheTimeSheetAppliesTheOfficeChangesAndAnswersTheServer()
        {
            Open();
            AddAttendance("08:00", "12:00");
            AddJob(0, 0, 0, "08:00", "09:00");
            Phone.Run("tab 1", "row TodoAttendance 0", "tap ConfirmAtt", "yes");
            string details = (string)server.Data["AttendanceSessions"][0]["Details"];
            // The first sync receives a row with empty attendance XML. It must not crash and must
            // leave Settings.IsRunning false, so that the next sync can run.
            server.Edit(d => { d["AttendanceSessions"][0]["UpdatePhone"] = true; d["AttendanceSessions"][0]["Details"] = "<Attendance/>"; });
            Assert.DoesNotContain("[crash]", Phone.Run("tab 0", "tap btnSync"));
            Assert.False(GalroTo.Helpers.Settings.IsRunning);
            // Puts the real details back before making the change that should be applied.
            server.Edit(d => d["AttendanceSessions"][0]["Details"] = details);
            server.Edit(d =>
            {
                var attendance = d["AttendanceSessions"][0];
                attendance["UpdatePhone"] = true;
                // Moves ClockIn from 08:00 to 07:45, which is 7.75 hours after midnight.
                attendance["Details"] = ((string)attendance["Details"]).Replace("T08:00:00</ClockIn>", "T07:45:00</ClockIn>");
                var job = d["JobSessions"][0];
                job["UpdatePhone"] = true;
                var details = XElement.Parse((string)job["Details"]);
                details.Element("Note").Value = "office";
                job["Details"] = details.ToString();
            });

            Assert.Contains("[alert] Records updated", Phone.Run("tab 0", "tap btnSync"));
            Assert.Equal(DateTime.Today.AddHours(7.75), Phone.Table<beAttendanceSession>().Single().ClockIn);
            Assert.Equal("office", Phone.Table<beJobSession>().Single().Note);
            var data = server.Data;
            // After applying the changes, the phone writes UpdatePhone false back to the server,
            // along with its own JobSess_Id as Phone_JobSessId.
            Assert.False((bool)data["AttendanceSessions"].AsArray().Single()["UpdatePhone"]);
            Assert.False((bool)data["JobSessions"].AsArray().Single()["UpdatePhone"]);
            Assert.Equal(Phone.Table<beJobSession>().Single().JobSess_Id, (long)data["JobSessions"][0]["Phone_JobSessId"]);
        }
    }
}
