using System;
using System.Linq;
using System.Threading.Tasks;
using GalroTo.BusinessEntities;
using GalroTo.BusinessLogic;
using GalroTo.Common;
using GalroTo.Helpers;
using Xunit;

namespace GalroTo.Tests
{
    /// <summary>
    /// The app's web calls against the company server stand-in.
    /// </summary>
    [Collection("server")]
    public class WebServiceTests
    {
        readonly CompanyServerFixture server;

        /// <summary>
        /// Settings are process-wide, so values changed by one test, such as WorkOnClosedJobs, are
        /// set back here before the next.
        /// </summary>
        public WebServiceTests(CompanyServerFixture server)
        {
            this.server = server;
            server.Reset();
            server.PointAppAtServer();
            new DB().CreateDatabase();
            Settings.Emp_Id = 1;
            Settings.WorkOnClosedJobs = false;
            Settings.WorkOnClosedOperations = false;
        }

        [Fact]
        public async Task GlobalParametersLoad()
        {
            var parameters = await new blGlobalParameters().GetBeGlobalParametersWebServiceAsync();
            Assert.Equal(6, parameters.Count);
            Assert.Equal("$", parameters.Single(p => p.Scope == "OPT_GEN_ERPDirectJobDelimiter_Scanned").Text);
        }

        [Fact]
        public async Task JobsOperationsAndLocationsComeForTheEmployee()
        {
            var jobs = await new blJob().GetBeJobWebServiceAsync();
            Assert.Equal(new long[] { 101, 102, 103 }, jobs.Select(j => j.Job_IdElretix).ToArray());
            // Job 104 appears only once WorkOnClosedJobs is on.
            Settings.WorkOnClosedJobs = true;
            Assert.Contains(104, (await new blJob().GetBeJobWebServiceAsync()).Select(j => j.Job_IdElretix));

            var operations = await new blOperation().GetOperationByJobId_FromWebService(101, false, false);
            // Job 101 has operations 201 and 202.
            Assert.Equal(new long[] { 201, 202 }, operations.Select(o => o.Oper_IdElretix).ToArray());

            var location = await new blLocation().GetLocationById_FromWebService(304, true);
            Assert.Equal("Quality lab", location.Name);

            // A full scanned name finds job 105.
            var scanned = await new blJob().FindOneJobByName_FromWebService("J400$L1$$", false, true);
            Assert.Equal(105, scanned.Job_IdElretix);
        }

        [Fact]
        public async Task EmployeeIsReadAndItsDevicesAndLockAreStored()
        {
            var bl = new blEmployee();
            var employee = await bl.GetEmployeeWebServiceAsync("1001", "pass1001");
            Assert.Equal(1, employee.Emp_IdElretix);
            // The password comes back in the same form that Encrypt(pass, true) produces.
            Assert.Equal(CommonFunctions.Encrypt("pass1001", true), employee.Password);
            // An unknown login returns an employee with Emp_IdElretix -1 rather than null.
            Assert.Equal(-1, (await bl.GetEmployeeWebServiceAsync("9999", "x")).Emp_IdElretix);

            Assert.True(await bl.UpdateDevicesIDWebService("dev-1", "dev-2", "1"));
            // Updating devices for the unknown employee "99" returns false.
            Assert.False(await bl.UpdateDevicesIDWebService("dev-1", "dev-2", "99"));
            employee.IsLocked = true;
            Assert.True(await bl.UpdateLockedStatusWebService(employee));

            // Reading the employee again shows the device ids and the lock were stored.
            var stored = await bl.GetEmployeeWebServiceAsync("1001", "pass1001");
            Assert.Equal("dev-1", stored.DeviceID1);
            Assert.Equal("dev-2", stored.DeviceID2);
            Assert.True(stored.IsLocked);
        }

        [Fact]
        public async Task ConfirmedSessionsAreSavedChangedByTheOfficeAndSavedBack()
        {
            var day = DateTime.Today.AddDays(-3);
            var attendance = new blMobileAppAttendanceSession();
            var att = await attendance.SaveMobileAttSessionWebService(new beMobileAppAttendanceSession
            { Emp_Id = 1, Phone_AttSessId = 5, IsConfirmed = true, BaseDate = day, Details = "<Attendance />" });
            Assert.True(att.ElretixMobileApp_AttSess_Id > 0);
            // A second save with the same Phone_AttSessId returns the same server id, and the last
            // assertion confirms only one row exists.
            var again = await attendance.SaveMobileAttSessionWebService(new beMobileAppAttendanceSession
            { Emp_Id = 1, Phone_AttSessId = 5, IsConfirmed = true, BaseDate = day, Details = "<Attendance />" });
            Assert.Equal(att.ElretixMobileApp_AttSess_Id, again.ElretixMobileApp_AttSess_Id);

            var jobs = new blMobileAppJobSession();
            var job = await jobs.SaveMobileJobSessionWebService(new beMobileAppJobSession
            { Emp_Id = 1, Phone_AttSessId = 5, Phone_JobSessId = 9, IsConfirmed = true, BaseDate = day, ChangedDate = day.AddHours(14.5), Details = "<Job />" });
            Assert.True(job.ElretixMobileApp_JobSess_Id > 0);
            // ChangedDate comes back unchanged: 14.5 hours is 14:30.
            Assert.Equal(day.AddHours(14.5), job.ChangedDate);
            // Nothing is returned for update until the server flags a row with UpdatePhone.
            Assert.Empty(await attendance.SelectAllRecordsToUpdateWebService(day, day, 1, true));

            server.Edit(d =>
            {
                d["AttendanceSessions"][0]["UpdatePhone"] = true;
                d["AttendanceSessions"][0]["Details"] = "<Attendance><Note>office</Note></Attendance>";
                d["JobSessions"][0]["UpdatePhone"] = true;
            });
            var changed = await attendance.SelectAllRecordsToUpdateWebService(day, day, 1, true);
            Assert.Equal(5, changed.Single().Phone_AttSessId);
            Assert.Equal(day, changed.Single().BaseDate);
            Assert.Contains("office", changed.Single().Details);
            var changedJob = (await jobs.SelectAllRecordsToUpdateWebService(day, day, 1)).Single();
            Assert.Equal(9, changedJob.Phone_JobSessId);

            // Saving the rows back with UpdatePhone false clears the flags, so both lists become
            // empty.
            changed[0].UpdatePhone = false;
            await attendance.SaveMobileAttSessionWebService(changed[0]);
            changedJob.UpdatePhone = false;
            await jobs.SaveMobileJobSessionWebService(changedJob);
            Assert.Empty(await attendance.SelectAllRecordsToUpdateWebService(day, day, 1, true));
            Assert.Empty(await jobs.SelectAllRecordsToUpdateWebService(day, day, 1));
            Assert.Single(server.Data["AttendanceSessions"].AsArray());
        }

        [Fact]
        public async Task WithNoServerListsAreEmptyAndTheEmployeeCallSetsTheError()
        {
            // FreePort supplies a port with nothing listening. Error is cleared first, so the
            // check below shows that the employee call set it while the list calls return empty.
            Settings.Port = CompanyServerFixture.FreePort().ToString();
            Settings.Error = string.Empty;
            Assert.Empty(await new blGlobalParameters().GetBeGlobalParametersWebServiceAsync());
            Assert.Empty(await new blJob().GetBeJobWebServiceAsync());
            Assert.Empty(await new blMobileAppAttendanceSession().SelectAllRecordsToUpdateWebService(DateTime.Today, DateTime.Today, 1, true));
            Assert.Equal(-1, (await new blEmployee().GetEmployeeWebServiceAsync("1001", "pass1001")).Emp_IdElretix);
            Assert.NotEqual(string.Empty, Settings.Error);
            Assert.False(await new blEmployee().UpdateDevicesIDWebService("a", "b", "1"));
        }
    }
}
