/*
 * Sends a confirmed attendance session to the mobile attendance web service when the phone is
 * online, copies the server's answer back into the caller's object, and then writes that object to
 * the local SQLite table. The same object goes in, is changed in place and comes back out. The
 * class can also fetch one employee's sessions for a date range from the service, and look up a
 * stored session by its phone id. Every HTTP call starts from the base url built from Settings
 * when the object is created. The sp field names the method last entered, so the exception log can
 * tell which step failed.
 */
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace GalroTo.BusinessLogic
{
    /// <summary>
    /// Attendance twin of blMobileAppJobSession: the confirmed attendance sessions sent to the
    /// mobile attendance web service and kept in the local SQLite table.
    /// </summary>
    public class blMobileAppAttendanceSession
    {
        #region Private Variables

        private blExceptionLog ExLog = new blExceptionLog();
        string sp = string.Empty;
        /// <summary>
        /// Only the save checks connectivity first; the fetch below simply fails into its catch
        /// when there is no network.
        /// </summary>
        Connectivity connectivity = new Connectivity();
        SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        /// <summary>
        /// Settings are read once here, so a server address changed later reaches only instances
        /// created after the change.
        /// </summary>
        string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/MobileAppAttendanceSession.svc/";

        #endregion

        #region SaveMobileAppAttendanceSession

        /// <summary>
        /// When the phone is offline, nothing is sent and Settings.Error is set. The local table is
        /// still written after either outcome, and the same instance is returned.
        /// </summary>
        public async Task<beMobileAppAttendanceSession> SaveMobileAttSessionWebService(beMobileAppAttendanceSession mobileAppAttSession)
        {
            if (connectivity.DoIHaveInternet())
            {
                sp = "SaveMobileAttSessionWebService";
                try
                {
                    var client = new HttpClient();
                    // The service takes the Ticks variant, in which each DateTime is a long count
                    // of ticks; DateTime.MinValue, for example, travels as 0.
                    var mobilesess = new beMobileAppAttendanceSessionTicks();
                    client.MaxResponseContentBufferSize = 256000;

                    mobilesess.MobileApp_AttSess_Id = mobileAppAttSession.MobileApp_AttSess_Id;
                    mobilesess.ElretixAttSess_Id = mobileAppAttSession.ElretixAttSess_Id;
                    mobilesess.ElretixMobileApp_AttSess_Id = mobileAppAttSession.ElretixMobileApp_AttSess_Id;
                    // Dates travel as DateTime ticks.
                    mobilesess.BaseDate = mobileAppAttSession.BaseDate.Ticks;
                    mobilesess.Details = mobileAppAttSession.Details;
                    mobilesess.ChangedDate = mobileAppAttSession.ChangedDate.Ticks;
                    mobilesess.ChangedBy = mobileAppAttSession.ChangedBy;
                    mobilesess.Emp_Id = mobileAppAttSession.Emp_Id;
                    mobilesess.IsActive = mobileAppAttSession.IsActive;
                    mobilesess.UpdatePhone = mobileAppAttSession.UpdatePhone;
                    mobilesess.IsConfirmed = mobileAppAttSession.IsConfirmed;
                    mobilesess.Phone_AttSessId = mobileAppAttSession.Phone_AttSessId;

                    //Serialize our concrete class into a JSON String
                    var stringContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(mobilesess), System.Text.Encoding.UTF8, "application/json");

                    //HTTP POST
                    var response = await client.PostAsync(url + "SaveMobileAppAttendanceSession", stringContent);
                    // A status outside 2xx throws here and lands in the catch, so the object keeps
                    // the caller's values and is saved locally as it was.
                    response.EnsureSuccessStatusCode();

                    // A body of null deserializes to null, and the first copy line then throws
                    // into the catch before any field has been changed.
                    mobilesess = Newtonsoft.Json.JsonConvert.DeserializeObject<beMobileAppAttendanceSessionTicks>(await response.Content.ReadAsStringAsync());
                    mobileAppAttSession.MobileApp_AttSess_Id = mobilesess.MobileApp_AttSess_Id;
                    mobileAppAttSession.ElretixAttSess_Id = mobilesess.ElretixAttSess_Id;
                    mobileAppAttSession.ElretixMobileApp_AttSess_Id = mobilesess.ElretixMobileApp_AttSess_Id;
                    // BaseDate drops the time of day, so ticks for 14:30 on a day come back as
                    // midnight of that day. ChangedDate keeps the full time. Both come back with
                    // DateTimeKind.Unspecified.
                    mobileAppAttSession.BaseDate = new DateTime(mobilesess.BaseDate).Date;
                    mobileAppAttSession.Details = mobilesess.Details;
                    mobileAppAttSession.ChangedDate = new DateTime(mobilesess.ChangedDate);
                    mobileAppAttSession.ChangedBy = mobilesess.ChangedBy;
                    mobileAppAttSession.Emp_Id = mobilesess.Emp_Id;
                    mobileAppAttSession.IsActive = mobilesess.IsActive;
                    mobileAppAttSession.UpdatePhone = mobilesess.UpdatePhone;
                    mobileAppAttSession.IsConfirmed = mobilesess.IsConfirmed;
                    mobileAppAttSession.Phone_AttSessId = mobilesess.Phone_AttSessId;
                }
                catch (Exception ex)
                {
                    // Unlike the offline branch, a failure here leaves Settings.Error as it was.
                    ExLog.HandleException(ex, sp);
                }
            }
            else
            {
                Settings.Error = "Network error connection";
            }
            // As in the job twin, the local row receives whatever the object holds now.
            if (mobileAppAttSession.MobileApp_AttSess_Id < 0)
                InsertTableMobileAppAttSession(mobileAppAttSession);
            else
                UpdateTableMobileAppAttSession(mobileAppAttSession);
            return mobileAppAttSession;
        }

        #endregion

        /// <summary>
        /// Fetches the employee's sessions of the date range that the office marked for the phone;
        /// the dates travel as ticks. Any failure gives an empty list.
        /// </summary>
        public async Task<List<beMobileAppAttendanceSession>> SelectAllRecordsToUpdateWebService(DateTime prevDate, DateTime nextDate, int emp_Id, bool v)
        {
            sp = "SelectAllRecordsToUpdateWebService";
            List<beMobileAppAttendanceSession> Result = new List<beMobileAppAttendanceSession>();
            try
            {
                var client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The date range and the employee travel as path segments; emp_Id 7, for example,
                // ends the address with the two tick counts and then "/7".
                var Resultjson = await client.GetStringAsync(url + "GetMobileAppAttendanceSession/" + prevDate.Ticks + "/" + nextDate.Ticks + "/" + emp_Id);

                // A body of "null" gives null here, so the method can return null instead of the
                // empty list it started with.
                Result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<beMobileAppAttendanceSession>>(Resultjson);
            }
            catch (Exception ex)
            {
                Result = new List<beMobileAppAttendanceSession>();
                ExLog.HandleException(ex, sp);
            }
            return Result;
        }

        /// <summary>
        /// Matches on Phone_AttSessId; a new empty session when there is no match or on error.
        /// </summary>
        public beMobileAppAttendanceSession FindOne_ByMobileApp_AttSessId(long id)
        {
            try
            {
                sp = "FindOne_ByMobileApp_AttSessId";
                // The whole table is loaded into memory and then filtered. When several rows share
                // the id, the first in the order the table returns them wins.
                var value = connection.Table<beMobileAppAttendanceSession>().ToList().Where(x => x.Phone_AttSessId == id).FirstOrDefault();
                if (value != null)
                    return value;
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            // No null is ever returned, so callers must tell "not found" apart by the default
            // values of this new session.
            return new beMobileAppAttendanceSession();
        }

        #region  SQLite Methods

        public bool InsertTableMobileAppAttSession(beMobileAppAttendanceSession mobileAppAttSession)
        {
            try
            {
                sp = "InsertTableMobileAppAttSession()";
                connection.Insert(mobileAppAttSession);
                return true;
            }
            catch (Exception ex)
            {
                // On failure the result is whatever ExLog.HandleException returns, not a fixed
                // false.
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool UpdateTableMobileAppAttSession(beMobileAppAttendanceSession mobileAppAttSession)
        {
            try
            {
                sp = "UpdateTableMobileAppAttSession()";
                // Update finds the row by the type's primary key. When no row has that key,
                // sqlite-net changes nothing and does not throw, so true is returned all the same.
                connection.Update(mobileAppAttSession);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        #endregion
    }
}
