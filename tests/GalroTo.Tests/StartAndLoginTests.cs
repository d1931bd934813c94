using System;
using System.Linq;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Common;
using GalroTo.Helpers;
using GalroTo.Models;
using Xunit;

namespace GalroTo.Tests
{
    /// <summary>
    /// The start, Register, RequestForm, Login, Options and About, run on the phone
    /// stand-in against the server stand-in.
    /// </summary>
    [Collection("server")]
    public class StartAndLoginTests
    {
        /// <summary>
        /// The one fixture instance that xUnit shares across the "server" collection. Its data and
        /// port are reset and rewritten by the tests below.
        /// </summary>
        readonly CompanyServerFixture server;

        /// <summary>
        /// xUnit builds this class again for each test, so the Wipe below runs before every test.
        /// </summary>
        public StartAndLoginTests(CompanyServerFixture server)
        {
            this.server = server;
            Phone.Wipe(server);
        }

        [Fact]
        public void LaunchShowsThePageTheStoredStateCallsFor()
        {
            // Launch picks its page from stored state: Register before registration, then
            // RequestForm, which a relaunch keeps, and Login once access has been requested.
            Assert.Contains("[page] Register", Phone.Launch());
            Assert.Contains("[page] RequestForm", Phone.Run("type CompanyServiceIP 127.0.0.1", "type CompanyName Acme", "tap btnRegister"));
            Assert.Contains("[page] RequestForm", Phone.Launch());
            Phone.Run("type employeeid 1001", "type password pass1001", "tap btnRequest");
            Assert.Contains("[page] Login", Phone.Launch());
        }

        [Fact]
        public void RegisterKeepsTheServerEncryptedAndNeedsBothFields()
        {
            Phone.Launch();
            // Without the server address Register only alerts. The CompanyName typed here stays in
            // its field, so typing the address alone then completes the registration.
            Assert.Contains("[alert] Fields required", Phone.Run("type CompanyName Acme", "tap btnRegister"));
            Assert.Contains("[page] RequestForm", Phone.Run("type CompanyServiceIP 127.0.0.1", "tap btnRegister"));

            // The address is stored under CompanyURL in encrypted form, and Decrypt with the same
            // flag recovers it.
            var stored = new blUserSetting().SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyURL.ToString());
            Assert.NotEqual("127.0.0.1", stored.Text);
            Assert.Equal("127.0.0.1", CommonFunctions.Decrypt(stored.Text, true));
            Assert.Equal("Acme", Settings.CompanyName);
            // Going back to Register through btnServer shows the stored address decrypted in its
            // entry.
            Assert.Contains("CompanyServiceIP (Entry): \"127.0.0.1\"", Phone.Run("tap btnServer", "show"));
        }

        [Fact]
        public void ServerButtonAndCancelGoBackToThePageTheStateCallsFor()
        {
            Phone.Register();
            // btnServer always opens Register. btnCancel goes back to RequestForm before access is
            // requested and to Login afterwards.
            Assert.Contains("[page] Register", Phone.Run("tap btnServer"));
            Assert.Contains("[page] RequestForm", Phone.Run("tap btnCancel"));
            Phone.Run("type employeeid 1001", "type password pass1001", "tap btnRequest");
            Assert.Contains("[page] Register", Phone.Run("tap btnServer"));
            Assert.Contains("[page] Login", Phone.Run("tap btnCancel"));
        }

        [Fact]
        public void RequestAccessSendsTheDeviceIdsToTheServer()
        {
            string screen = Phone.RequestAccess();
            Assert.Contains("[alert] Access request sent.", screen);
            Assert.Contains("[page] Login", screen);
            Assert.True(Settings.AccessRequested);
            // Employees[0] is employee 1001 in the shipped data. The request must have written
            // both of this phone's device ids onto that record.
            var employee = server.Data["Employees"][0];
            Assert.Equal(Settings.DeviceID1, (string)employee["DeviceID1"]);
            Assert.Equal(Settings.DeviceID2, (string)employee["DeviceID2"]);
        }

        [Fact]
        public void RequestAccessRefusesWrongLockedOtherDeviceEmptyAndServerDown()
        {
            Phone.Register();
            // The refusals come in this order: empty fields, wrong password, the locked employee
            // 1003, and then 1001 once the server holds a different DeviceID1 for it.
            Assert.Contains("[alert] Fields required", Phone.Run("tap btnRequest"));
            Assert.Contains("[alert] Please verify your information.", Phone.Run("type employeeid 1001", "type password nope", "tap btnRequest"));
            Assert.Contains("[alert] Please see your supervisor to unlock your system status.", Phone.Run("type employeeid 1003", "type password pass1003", "tap btnRequest"));
            server.Edit(d => d["Employees"][0]["DeviceID1"] = "another-phone");
            Assert.Contains("[alert] Employee ID is used on other device.", Phone.Run("type employeeid 1001", "type password pass1001", "tap btnRequest"));

            // Nothing listens on the new port. The trip through Register and back returns to the
            // request form before the retry.
            Settings.Port = CompanyServerFixture.FreePort().ToString();
            Phone.Run("tap btnServer", "tap btnCancel");
            Assert.Contains("[alert] Server does not respond, try again later", Phone.Run("type employeeid 1001", "type password pass1001", "tap btnRequest"));
        }

        [Fact]
        public void OpeningLoginLoadsTheGlobalParametersThenEnablesLogin()
        {
            // The newline right after [Login] shows the button has no [disabled] marker once the
            // parameters have loaded.
            Assert.Contains("btnLogin (Button) [Login]\n", Phone.RequestAccess() + Phone.Run("show"));
            Assert.Equal(7, Settings.ShowDataDaysBack);
            Assert.Equal(3, Settings.ShowDataDaysNext);
            Assert.Equal(3, Settings.MaxPasswordAttempts);
            Assert.Equal("$", Settings.ScannedDelimiter);
            Assert.True(Settings.LiveBarcodeScanning);
            // These are the shipped parameter values, and all six parameter rows are now stored on
            // the phone.
            Assert.Equal(6, new blGlobalParameters().SelectTableGlobalParameters().Count);
        }

        [Fact]
        public void LoginWithTheServerDownSaysServerOffline()
        {
            Phone.RequestAccess();
            Settings.Port = CompanyServerFixture.FreePort().ToString();
            // Relaunching against the silent port shows the offline alert and leaves Login
            // disabled.
            string screen = Phone.Launch() + Phone.Run("show");
            Assert.Contains("[alert] Server offline: Server does not respond, try again later", screen);
            Assert.Contains("btnLogin (Button) [Login] [disabled]", screen);
        }

        [Fact]
        public void LoginOnlineOpensOptionsAndStoresTheEmployee()
        {
            Phone.RequestAccess();
            Assert.Contains("[page] Options", Phone.LogIn());
            Assert.True(Settings.IsLoginIn);
            // Employee 1001 has the server id 1 in the shipped data. The phone's stored copy is
            // flagged as logged in.
            Assert.Equal(1, Settings.Emp_Id);
            var bl = new blEmployee();
            bl.SelectTableEmployee();
            Assert.True(bl.FindFirst().LoggedIn);
        }

        [Fact]
        public void WrongPasswordsAtTheLimitLockTheEmployeeHereAndOnTheServer()
        {
            Phone.RequestAccess();
            // One successful login stores the employee on the phone, and logging out returns to
            // the Login page for the wrong attempts.
            Phone.LogIn();
            Phone.Run("tap btnLogout");
            Assert.Contains("[alert] Wrong credentials: Please verify your information.", Phone.LogIn("1001", "wrong"));
            Assert.Contains("[alert] Wrong credentials: Please verify your information.", Phone.LogIn("1001", "wrong"));
            // With MaxPasswordAttempts at 3, two wrong tries leave the server record unlocked. The
            // third locks it, and the third lock also shows on the phone's row.
            Assert.False((bool)server.Data["Employees"][0]["IsLocked"]);
            Assert.Contains("[alert] Wrong credentials: Please verify your information.", Phone.LogIn("1001", "wrong"));
            Assert.True((bool)server.Data["Employees"][0]["IsLocked"]);
            var bl = new blEmployee();
            bl.SelectTableEmployee();
            Assert.True(bl.FindFirst().IsLocked);
            // Once locked, even the right password is refused.
            Assert.Contains("[alert] Locked: Please see your supervisor to unlock your system status.", Phone.LogIn());
        }

        [Fact]
        public void LoginRefusesNoAccessAndAnotherDevice()
        {
            // Employee 1002 can request access but has none granted. After that, 1001 is refused
            // because the server holds other values for both of its device ids.
            Phone.RequestAccess("1002", "pass1002");
            Assert.Contains("[alert] Access denied: Please see your supervisor to request access.", Phone.LogIn("1002", "pass1002"));
            server.Edit(d => { d["Employees"][0]["DeviceID1"] = "x"; d["Employees"][0]["DeviceID2"] = "y"; });
            Assert.Contains("[alert] Locked: Can't login on this device.", Phone.LogIn());
        }

        [Fact]
        public void OfflineLoginChecksTheEmployeeStoredOnThePhone()
        {
            Phone.RequestAccess();
            Phone.Run("airplane on");
            string screen = Phone.LogIn();
            // In airplane mode, login asks to go on offline. Saying yes fails while no employee
            // has ever logged in on this phone.
            Assert.Contains("[question] Network error connection: Do you wan't to continue offline?", screen);
            Assert.Contains("You haven't previously started session on this device", Phone.Run("yes"));

            Phone.Run("airplane off");
            // One online login stores the employee, so the next offline login with yes reaches
            // Options.
            Phone.LogIn();
            Phone.Run("tap btnLogout", "airplane on");
            Phone.LogIn();
            Assert.Contains("[page] Options", Phone.Run("yes"));

            // After logout the fields are empty, and an offline try must alert rather than crash.
            string empty = Phone.Run("tap btnLogout", "tap btnLogin", "yes");
            Assert.Contains("[alert] Fields required", empty);
            Assert.DoesNotContain("[crash]", empty);

            // Locked offline at the limit: the lock is kept for the server, which gets it at the
            // next online start.
            for (int attempt = 0; attempt < 3; attempt++)
                Phone.Run("type employeeid 1001", "type password wrong", "tap btnLogin", "yes");
            // The three wrong offline tries lock the employee on the phone only. Launching back
            // online sends that lock to the server.
            Phone.Run("airplane off");
            Phone.Launch();
            Assert.True((bool)server.Data["Employees"][0]["IsLocked"]);
        }

        [Fact]
        public void ErrorButtonShowsTheLoggedExceptions()
        {
            Phone.RequestAccess();
            // An exception logged through HandleException appears in btnError's alert.
            new blExceptionLog().HandleException(new Exception("disk full"), "test");
            Assert.Contains("[alert] disk full", Phone.Run("tap btnError"));
        }

        [Fact]
        public void OptionsRefreshesJobsOperationsAndLocationsFromTheServer()
        {
            Phone.ToOptions();
            // The server's three job ids, 101 to 103, are stored in this order, along with four
            // operations and three locations.
            Assert.Equal(new long[] { 101, 102, 103 }, new blJob().SelectTableJob().Select(j => j.Job_IdElretix).ToArray());
            Assert.Equal(4, new blOperation().SelectTableOperation().Count);
            Assert.Equal(3, new blLocation().SelectTableLocation().Count);
        }

        [Fact]
        public void OptionsButtonsOpenTheirPages()
        {
            Phone.ToOptions();
            Assert.Contains("[page] OTCTabbed", Phone.Run("tap btnOTC"));
            // Launch and LogIn lead back to Options after each page, so each button is tapped from
            // Options.
            Phone.Launch();
            Phone.LogIn();
            string about = Phone.Run("tap btnAbout", "show");
            Assert.Contains("lblVersion (Label): \"" + typeof(App).Assembly.GetName().Version + "\"", about);
            Phone.Launch();
            Phone.LogIn();
            Assert.Contains("[page] Login", Phone.Run("tap btnLogout"));
            Assert.False(Settings.IsLoginIn);
            Phone.LogIn();
            // btnChangeServer goes to Register, the same page btnServer opens.
            Assert.Contains("[page] Register", Phone.Run("tap btnChangeServer"));
        }

        [Fact]
        public void SyncAppliesTheOfficeChangesAndIsRefusedOffline()
        {
            Phone.ToOptions();
            // Three days back falls within ShowDataDaysBack of 7, so Sync covers the session.
            var day = DateTime.Today.AddDays(-3);
            var local = new beAttendanceSession { Emp_Id = 1, ClockIn = day.AddHours(8), ClockOut = day.AddHours(12), BaseDate = day };
            new blAttendanceSession().InsertTableAttendanceSession(local);
            // The office's record of this session, and one of another employee that the phone must not take.
            foreach (int employee in new[] { 1, 2 })
                server.Edit(d => d["AttendanceSessions"].AsArray().Add(System.Text.Json.Nodes.JsonNode.Parse(
                    "{\"ElretixMobileApp_AttSess_Id\":" + (6 + employee) + ",\"Phone_AttSessId\":" + local.AttSess_Id + ",\"ElretixAttSess_Id\":" + (69 + employee) + ",\"Emp_Id\":" + employee + ",\"BaseDate\":" + day.Ticks
                    + ",\"ChangedDate\":" + DateTime.Now.Ticks + ",\"IsActive\":true,\"IsConfirmed\":true,\"UpdatePhone\":true,\"ChangedBy\":1,"
                    + "\"Details\":\"<Attendance><ClockIn>" + day.AddHours(7.5 - employee).ToString("s") + "</ClockIn><ClockOut>" + day.AddHours(12).ToString("s") + "</ClockOut><Note>office" + employee + "</Note></Attendance>\"}")));

            // The two added records sit at indexes 0 and 1. Only employee 1's record applies:
            // ClockIn 7.5 − 1 = 6.5 hours, note office1, server id 69 + 1 = 70. That record's
            // UpdatePhone is cleared, and employee 2's stays set.
            Assert.Contains("[alert] Records updated", Phone.Run("tap btnSync"));
            var updated = new blAttendanceSession().FindOneAttendanceSessionByIdLocalDB(local.AttSess_Id);
            Assert.Equal(day.AddHours(6.5), updated.ClockIn);
            Assert.Equal("office1", updated.Note);
            Assert.Equal(70, updated.AttSess_IdElretix);
            Assert.False((bool)server.Data["AttendanceSessions"][0]["UpdatePhone"]);
            Assert.True((bool)server.Data["AttendanceSessions"][1]["UpdatePhone"]);

            // A record the phone cannot read is logged; the pass ends and Sync answers again.
            server.Edit(d => { d["AttendanceSessions"][0]["UpdatePhone"] = true; d["AttendanceSessions"][0]["Details"] = "<Attendance/>"; });
            // An &lt;Attendance/&gt; with no times must not crash, and IsRunning is false again,
            // so the next Sync runs normally.
            Assert.DoesNotContain("[crash]", Phone.Run("tap btnSync"));
            Assert.False(Settings.IsRunning);
            Assert.Contains("[alert] Records updated", Phone.Run("tap btnSync"));

            // In airplane mode, Sync is refused with a network alert.
            Assert.Contains("[alert] Network error: Check your internet connection", Phone.Run("airplane on", "tap btnSync"));
        }
    }
}
