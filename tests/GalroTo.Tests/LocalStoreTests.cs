using System;
using System.IO;
using System.Linq;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Common;
using GalroTo.Models;
using SQLite;
using Xunit;

namespace GalroTo.Tests
{
    public class LocalStoreTests
    {
        /// <summary>
        /// Built the same way as Phone.Table's path, so raw connections here open the file the bl
        /// classes write to.
        /// </summary>
        static string DatabasePath
        {
            get { return Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()); }
        }

        [Fact]
        public void CreateDatabaseMakesEveryTableAndTheVersionRowThatVerifyVersionKeeps()
        {
            // CreateDatabase reports success with true. The loop then checks every expected table
            // by name, through a second connection.
            Assert.True(new DB().CreateDatabase());
            var connection = new SQLiteConnection(DatabasePath, true);
            foreach (var table in new[] { g_enm_TableName.beExceptionLog, g_enm_TableName.beAttendanceSession, g_enm_TableName.beEmployee,
                g_enm_TableName.beGlobalParameters, g_enm_TableName.beJob, g_enm_TableName.beJobRestriction, g_enm_TableName.beJobSession,
                g_enm_TableName.beLocation, g_enm_TableName.beOperation, g_enm_TableName.beUserSetting,
                g_enm_TableName.beMobileAppAttendanceSession, g_enm_TableName.beMobileAppJobSession })
                Assert.True(DB.TableExists(connection, table.ToString()), table.ToString());

            // The expected version is the assembly version of the DB class, which CreateDatabase
            // must store under the VersionNumber scope.
            string version = typeof(DB).Assembly.GetName().Version.ToString();
            Assert.Equal(version, new blUserSetting().SelectOneTablebeUserSetting(g_enm_UserSettings.VersionNumber.ToString()).Text);

            // Running VerifyVersion on a database that already holds the current version must not
            // add a second row. The FindAll over the scope together with Single fails on a
            // duplicate.
            new DB().VerifyVersion();
            var rows = connection.Table<beUserSetting>().ToList().FindAll(u => u.Scope == g_enm_UserSettings.VersionNumber.ToString());
            Assert.Single(rows);
            Assert.Equal(version, rows[0].Text);
        }

        [Fact]
        public void SavedUserSettingIsFoundByScopeAndUpdatedInPlace()
        {
            new DB().CreateDatabase();
            // A scope with no row may still come back as an object. Its Scope is set before the
            // save, so the saved row is keyed by CompanyName whether or not a row existed.
            var setting = new blUserSetting().SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyName.ToString());
            setting.Scope = g_enm_UserSettings.CompanyName.ToString();
            setting.Text = "Acme";
            Assert.True(new blUserSetting().SaveTablebeUserSetting(setting));

            var stored = new blUserSetting().SelectOneTablebeUserSetting(g_enm_UserSettings.CompanyName.ToString());
            Assert.Equal("Acme", stored.Text);

            // Saving a new Text for a scope that is already stored must change that row. Single
            // over the scope filter fails if a second row was added.
            stored.Text = "Acme Two";
            new blUserSetting().SaveTablebeUserSetting(stored);
            var all = new blUserSetting().SelectTableUserSetting().FindAll(u => u.Scope == g_enm_UserSettings.CompanyName.ToString());
            Assert.Single(all);
            Assert.Equal("Acme Two", all[0].Text);
        }

        [Fact]
        public void EncryptedTextDecryptsBackAndNothingStoredDecryptsToNothing()
        {
            string secret = CommonFunctions.Encrypt("127.0.0.1", true);
            Assert.NotEqual("127.0.0.1", secret);
            // The same input and flag give the same cipher text on both calls, so a stored value
            // can be compared with a fresh encryption.
            Assert.Equal(secret, CommonFunctions.Encrypt("127.0.0.1", true));
            Assert.Equal("127.0.0.1", CommonFunctions.Decrypt(secret, true));
            // Empty input decrypts to empty instead of throwing, which covers a setting that was
            // never stored.
            Assert.Equal(string.Empty, CommonFunctions.Decrypt(string.Empty, true));
        }

        [Fact]
        public async System.Threading.Tasks.Task EmployeeTableKeepsTheSignedInEmployeeForTheOfflineLogin()
        {
            new DB().CreateDatabase();
            var bl = new blEmployee();
            // Old employees are deleted through a raw connection, so the table is empty whatever
            // earlier tests left in it.
            foreach (var old in bl.SelectTableEmployee())
                new SQLiteConnection(DatabasePath, true).Delete(old);
            Assert.True(bl.IsTableEmptyAsync());
            // On an empty table FindFirst gives a placeholder employee with Emp_IdElretix -1, not
            // null.
            Assert.Equal(-1, bl.FindFirst().Emp_IdElretix);

            Assert.True(bl.InsertTablebeemployee(new beEmployee { Emp_IdElretix = 42, EmployeeId = "E42", FirstName = "Ana" }));
            Assert.False(bl.IsTableEmptyAsync());

            // An employee read from the server again carries the server's ids only.
            var fromServer = new beEmployee { Emp_Id = 7, Emp_IdElretix = 42, EmployeeId = "E42", FirstName = "Ana", IsLocked = true };
            // The update must land on the row inserted above, matched by Emp_IdElretix 42 although
            // this object carries an Emp_Id of 7. The Single at the end proves that no second row
            // appeared.
            Assert.True(bl.UpdateTablebeemployee(fromServer));

            // The search uses "e42" against the stored "E42", so the EmployeeId lookup must ignore
            // case. The match is read back through FindFirst, not returned.
            bl.SelectOneTablebeEmployeeAsync("e42");
            Assert.True(bl.FindFirst().IsLocked);
            bl.SelectOneTablebeEmployeeAsyncById(42);
            Assert.Equal("Ana", bl.FindFirst().FirstName);
            Assert.Equal("E42", (await bl.GetEmployee("E42", "pw", true, true, true)).EmployeeId);
            // A search with no match must replace the last match with the -1 placeholder, so
            // FindFirst never shows a stale employee.
            bl.SelectOneTablebeEmployeeAsync("nobody");
            Assert.Equal(-1, bl.FindFirst().Emp_IdElretix);
            Assert.Single(bl.SelectTableEmployee());
        }

        [Fact]
        public void RangesThatOnlyTouchDoNotOverlap()
        {
            var common = new CommonFunctions();
            var day = new DateTime(2026, 3, 10);
            // A range ending exactly where the other starts (8–12 and 12–13) does not overlap.
            // Ending one minute later, at 12:01, does.
            Assert.False(common.OverlappedRange(day.AddHours(8), day.AddHours(12), day.AddHours(12), day.AddHours(13)));
            Assert.True(common.OverlappedRange(day.AddHours(8), day.AddHours(12).AddMinutes(1), day.AddHours(12), day.AddHours(13)));

            var morning = new beAttendanceSession { AttSess_Id = 1, AttSess_IdElretix = 11, ClockIn = day.AddHours(8), ClockOut = day.AddHours(12) };
            var list = new System.Collections.Generic.List<beAttendanceSession> { morning };
            // VerifiedAttSessOverlapping returns true when the new session fits and false when it
            // clashes, as 11–13 does against 8–12. This is the opposite sense to OverlappedRange.
            Assert.True(common.VerifiedAttSessOverlapping(list, new beAttendanceSession { AttSess_Id = 2, AttSess_IdElretix = 12, ClockIn = day.AddHours(12), ClockOut = day.AddHours(13) }));
            Assert.False(common.VerifiedAttSessOverlapping(list, new beAttendanceSession { AttSess_Id = 2, AttSess_IdElretix = 12, ClockIn = day.AddHours(11), ClockOut = day.AddHours(13) }));
            // Sessions not yet on the server share the server id -1 and still overlap.
            var local = new System.Collections.Generic.List<beAttendanceSession> { new beAttendanceSession { AttSess_Id = 1, ClockIn = day.AddHours(8), ClockOut = day.AddHours(12) } };
            // Both sessions keep the default server id, and the clash is still reported, so a
            // shared default id does not make two sessions count as one.
            Assert.False(common.VerifiedAttSessOverlapping(local, new beAttendanceSession { ClockIn = day.AddHours(11), ClockOut = day.AddHours(13) }));
            // The session being edited does not overlap itself.
            Assert.True(common.VerifiedAttSessOverlapping(list, new beAttendanceSession { AttSess_Id = 1, AttSess_IdElretix = 11, ClockIn = day.AddHours(9), ClockOut = day.AddHours(13) }));
        }

        [Fact]
        public void JobSessionCacheLoadsOnFirstUseHoldsEachSessionOnceAndFiltersByAttendance()
        {
            new DB().CreateDatabase();
            var day = DateTime.Today;
            var first = new beJobSession { AttSess_Id = 9001, AttSess_IdElretix = 901, Emp_Id = 1, IsActive = true, Start = day.AddHours(8), Stop = day.AddHours(9) };
            var other = new beJobSession { AttSess_Id = 9002, AttSess_IdElretix = 902, Emp_Id = 1, IsActive = true, Start = day.AddHours(10), Stop = day.AddHours(11) };
            var bl = new blJobSession();
            bl.SelectAll(true);
            // Saving first a second time must not add a copy. After the saves, exactly one cached
            // session has the JobSess_Id that the save gave to first.
            bl.SaveJobSession(first);
            bl.SaveJobSession(other);
            bl.SaveJobSession(first);
            Assert.Single(bl.SelectAll(false), j => j.JobSess_Id == first.JobSess_Id);

            // A new instance loads the table when first asked.
            Assert.Equal(first.JobSess_Id, new blJobSession().SelectOneTablebeJobSessionById(first.JobSess_Id).JobSess_Id);
            // Looking up by the local attendance id 9001 finds only the one job session saved for
            // it.
            Assert.Single(new blJobSession().FindOneByAttSess(9001, false));
            // An attendance session with no jobs gets none of the others'.
            Assert.Empty(new blJobSession().FindOneByAttSess(9003, true));
            // Sessions count as not exported until marked otherwise. The local id 9001 finds only
            // first, and the server id 902 finds only other.
            Assert.Equal(new[] { first.JobSess_Id }, bl.SelectNotExportedById(9001).Select(j => j.JobSess_Id));
            Assert.Equal(new[] { other.JobSess_Id }, bl.SelectNotExportedByElretixId(902).Select(j => j.JobSess_Id));
        }

        [Fact]
        public void UpdatingAnInactiveAttendanceSessionKeepsItsOneRow()
        {
            new DB().CreateDatabase();
            var connection = new SQLiteConnection(DatabasePath, true);
            var session = new beAttendanceSession { Emp_Id = 1, IsActive = false, ClockIn = DateTime.Today.AddHours(8), ClockOut = DateTime.Today.AddHours(9), BaseDate = DateTime.Today };
            var bl = new blAttendanceSession();
            bl.InsertTableAttendanceSession(session);
            // The row count is taken after the insert, so the update has to leave it unchanged. An
            // update that inserted a new row for an inactive session would add one.
            int rows = connection.Table<beAttendanceSession>().Count();
            bl.SelectAll(true);
            bl.UpdateAttendance(session);
            Assert.Equal(rows, connection.Table<beAttendanceSession>().Count());
        }

        [Fact]
        public void ExceptionLogWithoutItsTableGivesUpInsteadOfLoggingForever()
        {
            new DB().CreateDatabase();
            // With the log table gone, writing the log entry itself fails. HandleException must
            // then return false instead of trying to log its own failure.
            new SQLiteConnection(DatabasePath, true).Execute("DROP TABLE beExceptionLog");
            try
            {
                Assert.False(new blExceptionLog().HandleException(new Exception("disk full"), "test"));
            }
            finally
            {
                // Runs in finally so the dropped table is rebuilt for later tests even when the
                // assertion fails.
                new DB().CreateDatabase();
            }
        }
    }
}
