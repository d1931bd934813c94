/*
 * Saves and reads employee job sessions in three stores: a SQL Server reached through stored
 * procedures, an HTTP JSON service, and a local SQLite table. SaveMobileJobSess and
 * UpdateMobileJobSession call SQL Server when DoIHaveInternet reports a connection; otherwise they
 * mark the session IsConfirmed and keep it offline. Either way they then insert or update the
 * local row, chosen by the sign of MobileApp_JobSess_Id. SaveMobileJobSessionWebService does the
 * same through the web service, sending dates as ticks. Caught failures go to the exception log,
 * named by the shared sp field.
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
    public class blMobileAppJobSession
    {
        #region Private Variables

        /// <summary>
        /// Cache appended to by every save and update, online or offline, so one object can appear
        /// more than once; SelectTableMobileAppJobSession replaces it with the whole local table.
        /// </summary>
        private List<beMobileAppJobSession> m_AllMobileAppJobSession;
        /// <summary>
        /// Assigned by each using block that reaches SQL Server and disposed at the end of that
        /// block; it is not kept open between calls.
        /// </summary>
        private System.Data.SqlClient.SqlConnection con;
        /// <summary>
        /// Writes exceptions caught here to the local exception table; it opens its own SQLite
        /// connection to the same database file.
        /// </summary>
        private blExceptionLog ExLog = new blExceptionLog();
        string sp = string.Empty;
        DB db = new DB();
        Connectivity connectivity = new Connectivity();
        /// <summary>
        /// Local SQLite connection opened per instance; the true argument makes sqlite-net store
        /// DateTime values as ticks.
        /// </summary>
        SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        /// <summary>
        /// Built once when the object is created, so later changes to the Settings protocol,
        /// address or port do not reach this instance; the result is protocol + address + ":" +
        /// port followed by the service path.
        /// </summary>
        string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/MobileAppJobSession.svc/";

        #endregion

        #region SaveMobileAppJobSession

        /// <summary>
        /// A session that already has a server id (ElretixMobileApp_JobSess_Id above zero) is
        /// handed to UpdateMobileJobSession and nothing else runs here; otherwise it is inserted on
        /// SQL Server when online and then written to the local table.
        /// </summary>
        public void SaveMobileJobSess(beMobileAppJobSession mobileAppJobSession)
        {
            if (mobileAppJobSession.ElretixMobileApp_JobSess_Id > 0)
            {
                UpdateMobileJobSession(mobileAppJobSession);
                return;
            }
            try
            {
                // The field names the stored procedure to run and also the operation logged if
                // anything below fails.
                sp = "procMobileAppJobSession_I";

                //Create new list if needed
                if (m_AllMobileAppJobSession == null)
                    m_AllMobileAppJobSession = new List<beMobileAppJobSession>();

                if (connectivity.DoIHaveInternet())
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (var cmd = new System.Data.SqlClient.SqlCommand(sp, con))
                        {
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;

                            //Input Parameters 
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@attSess_Id", mobileAppJobSession.ElretixAttSess_Id));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobSess_Id", mobileAppJobSession.Elretix_JobSessId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@baseDate", mobileAppJobSession.BaseDate));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@changedBy", mobileAppJobSession.ChangedBy));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@changedDate", mobileAppJobSession.ChangedDate));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@details", mobileAppJobSession.Details));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@emp_Id", mobileAppJobSession.Emp_Id));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@isActive", mobileAppJobSession.IsActive));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@isConfirmed", mobileAppJobSession.IsConfirmed));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@phone_AttSess_Id", mobileAppJobSession.Phone_AttSessId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@phone_JobSess_Id", mobileAppJobSession.Phone_JobSessId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@updatePhone", mobileAppJobSession.UpdatePhone));

                            //Ouput Parameters    
                            var outpuParam = cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@mobileApp_JobSess_Id", mobileAppJobSession.ElretixMobileApp_JobSess_Id));
                            // The stored procedure returns the new server id through this output
                            // parameter.
                            outpuParam.Direction = System.Data.ParameterDirection.Output;

                            try
                            {
                                cmd.ExecuteNonQuery();

                                // A NULL output becomes -1; otherwise the value is unboxed as
                                // long, so the procedure's output must be a bigint or the cast
                                // throws and the catch below logs it. Example: an output of 42
                                // sets ElretixMobileApp_JobSess_Id to 42.
                                long id = Convert.IsDBNull(outpuParam.Value) ? -1 : (long)outpuParam.Value;

                                mobileAppJobSession.ElretixMobileApp_JobSess_Id = id;

                                db.CloseConnection(con);
                                //Added to new list
                                m_AllMobileAppJobSession.Add(mobileAppJobSession);
                            }
                            catch (Exception ex)
                            {
                                // A failed procedure is logged and the session is not added to the
                                // cache, but the local insert or update below still runs.
                                ExLog.HandleException(ex, sp);
                                db.CloseConnection(con);
                            }
                        }
                    }
                }
                else
                {
                    // Without a connection the session is flagged IsConfirmed and stored only
                    // locally; its server id stays as it was.
                    mobileAppJobSession.IsConfirmed = true;
                    m_AllMobileAppJobSession.Add(mobileAppJobSession);
                }

                // A negative local id means the session has no SQLite row yet, so it is inserted;
                // zero or positive ids update the existing row. Example: MobileApp_JobSess_Id -1
                // inserts, 7 updates.
                if (mobileAppJobSession.MobileApp_JobSess_Id < 0)
                {
                    InsertTableMobileJobSession(mobileAppJobSession);
                }
                else
                {
                    UpdateTableMobileAppJobSession(mobileAppJobSession);
                }
            }
            catch (Exception ex)
            {
                // Catches failures from opening the connection or from the local write; the
                // session keeps whatever ids it had gained before the failure.
                ExLog.HandleException(ex, sp);
            }
        }


        //To store data on App
        public async Task<beMobileAppJobSession> SaveMobileJobSessionWebService(beMobileAppJobSession mobileAppJobSession)
        {
            // Offline, no request is sent and only Settings.Error is set, but the local write
            // below still runs with the object unchanged.
            if (connectivity.DoIHaveInternet())
            {
                sp = "SaveMobileJobSessionWebService";
                try
                {
                    var client = new HttpClient();
                    // The request body uses the ticks variant so both DateTime values travel as
                    // long tick counts rather than formatted dates.
                    var mobilesess = new beMobileAppJobSessionTicks();
                    client.MaxResponseContentBufferSize = 256000;

                    //Fill "JobSessions with all the values from "beJobSession"
                    mobilesess.MobileApp_JobSess_Id = mobileAppJobSession.MobileApp_JobSess_Id;
                    mobilesess.ElretixAttSess_Id = mobileAppJobSession.ElretixAttSess_Id;
                    mobilesess.ElretixMobileApp_JobSess_Id = mobileAppJobSession.ElretixMobileApp_JobSess_Id;
                    mobilesess.BaseDate = mobileAppJobSession.BaseDate.Ticks;
                    mobilesess.Details = mobileAppJobSession.Details;
                    mobilesess.ChangedDate = mobileAppJobSession.ChangedDate.Ticks;
                    mobilesess.ChangedBy = mobileAppJobSession.ChangedBy;
                    mobilesess.Emp_Id = mobileAppJobSession.Emp_Id;
                    mobilesess.IsActive = mobileAppJobSession.IsActive;
                    mobilesess.UpdatePhone = mobileAppJobSession.UpdatePhone;
                    mobilesess.IsConfirmed = mobileAppJobSession.IsConfirmed;
                    mobilesess.Phone_AttSessId = mobileAppJobSession.Phone_AttSessId;
                    mobilesess.Phone_JobSessId = mobileAppJobSession.Phone_JobSessId;

                    client.MaxResponseContentBufferSize = 256000;

                    //Serialize our concrete class into a JSON String
                    var stringContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(mobilesess), System.Text.Encoding.UTF8, "application/json");

                    //HTTP POST
                    var response = await client.PostAsync(string.Format(url) + "SaveMobileAppJobSession", stringContent);
                    // A non-success status throws here, so no response fields are copied and the
                    // catch logs the error.
                    response.EnsureSuccessStatusCode();

                    // The service's answer overwrites the fields of the caller's object, so ids
                    // assigned by the server, including MobileApp_JobSess_Id, decide the local
                    // insert or update below.
                    mobilesess = Newtonsoft.Json.JsonConvert.DeserializeObject<beMobileAppJobSessionTicks>(await response.Content.ReadAsStringAsync());
                    mobileAppJobSession.MobileApp_JobSess_Id = mobilesess.MobileApp_JobSess_Id;
                    mobileAppJobSession.ElretixAttSess_Id = mobilesess.ElretixAttSess_Id;
                    mobileAppJobSession.ElretixMobileApp_JobSess_Id = mobilesess.ElretixMobileApp_JobSess_Id;
                    // BaseDate comes back at midnight; ChangedDate keeps its time of day.
                    mobileAppJobSession.BaseDate = new DateTime(mobilesess.BaseDate).Date;
                    mobileAppJobSession.Details = mobilesess.Details;
                    mobileAppJobSession.ChangedDate = new DateTime(mobilesess.ChangedDate);
                    mobileAppJobSession.ChangedBy = mobilesess.ChangedBy;
                    mobileAppJobSession.Emp_Id = mobilesess.Emp_Id;
                    mobileAppJobSession.IsActive = mobilesess.IsActive;
                    mobileAppJobSession.UpdatePhone = mobilesess.UpdatePhone;
                    mobileAppJobSession.IsConfirmed = mobilesess.IsConfirmed;
                    mobileAppJobSession.Details = mobilesess.Details;
                    mobileAppJobSession.Phone_AttSessId = mobilesess.Phone_AttSessId;
                    mobileAppJobSession.Phone_JobSessId = mobilesess.Phone_JobSessId;
                }
                catch (Exception ex)
                {
                    ExLog.HandleException(ex, sp);
                }
            }
            else
            {
                Settings.Error = "Network error connection";
            }
            // Runs on every path, including after a failed post, so the local row always receives
            // whatever state the object holds at this point; a session not yet on the device is
            // inserted, as in SaveMobileJobSess.
            if (mobileAppJobSession.MobileApp_JobSess_Id < 0)
                InsertTableMobileJobSession(mobileAppJobSession);
            else
                UpdateTableMobileAppJobSession(mobileAppJobSession);
            // The same object passed in is returned, changed in place.
            return mobileAppJobSession;
        }

        #endregion

        /// <summary>
        /// Sends the session to the update procedure when online, keyed by its server id, then
        /// writes the local row as SaveMobileJobSess does; offline it is flagged IsConfirmed
        /// instead.
        /// </summary>
        public void UpdateMobileJobSession(beMobileAppJobSession MobileAppJobSession)
        {
            try
            {
                sp = "procMobileAppJobSession_U";
                //Create new list if needed
                if (m_AllMobileAppJobSession == null)
                    m_AllMobileAppJobSession = new List<beMobileAppJobSession>();

                if (connectivity.DoIHaveInternet())
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (var cmd = new System.Data.SqlClient.SqlCommand(sp, con))
                        {
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;                            

                            //Input Parameters 
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@attSess_Id", MobileAppJobSession.ElretixAttSess_Id));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobSess_Id", MobileAppJobSession.Elretix_JobSessId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@baseDate", MobileAppJobSession.BaseDate));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@changedBy", MobileAppJobSession.ChangedBy));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@changedDate", MobileAppJobSession.ChangedDate));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@details", MobileAppJobSession.Details));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@emp_Id", MobileAppJobSession.Emp_Id));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@isActive", MobileAppJobSession.IsActive));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@isConfirmed", MobileAppJobSession.IsConfirmed));                            
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@phone_AttSess_Id", MobileAppJobSession.Phone_AttSessId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@phone_JobSess_Id", MobileAppJobSession.Phone_JobSessId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@updatePhone", MobileAppJobSession.UpdatePhone));
                            // Here the server id is an input that selects the row to update,
                            // unlike the output parameter of the insert procedure.
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@mobileApp_JobSess_Id", MobileAppJobSession.ElretixMobileApp_JobSess_Id));


                            try
                            {
                                cmd.ExecuteNonQuery();

                                db.CloseConnection(con);
                                ///Added to new list
                                m_AllMobileAppJobSession.Add(MobileAppJobSession);
                            }
                            catch (Exception ex)
                            {
                                // As in the insert path, a server failure is logged and the local
                                // write below still runs.
                                ExLog.HandleException(ex, sp);
                                db.CloseConnection(con);
                            }
                        }
                    }
                }
                else
                {
                    MobileAppJobSession.IsConfirmed = true;
                    m_AllMobileAppJobSession.Add(MobileAppJobSession);
                }

                if (MobileAppJobSession.MobileApp_JobSess_Id < 0)
                {
                    InsertTableMobileJobSession(MobileAppJobSession);
                }
                else
                {
                    UpdateTableMobileAppJobSession(MobileAppJobSession);
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        public async Task<List<beMobileAppJobSession>> SelectAllRecordsToUpdate(DateTime prevDate, DateTime nextDate, int emp_Id, bool v)
        {
            sp = "SelectAllRecordsToUpdate()";
            List<beMobileAppJobSession> Result = new List<beMobileAppJobSession>();
            try
            {
              if (connectivity.DoIHaveInternet())
              {
                    Result = new List<beMobileAppJobSession>();
                    sp = "procMobileAppJobSessionToUpdate_GetAllByDates";
                    try
                    {
                        using (con = db.GetConnection())
                        {
                            db.OpenConnection(con);
                            using (var cmd = new System.Data.SqlClient.SqlCommand(sp, con))
                            {
                                cmd.CommandType = System.Data.CommandType.StoredProcedure;

                                //Input Parameters 
                                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@startBaseDate", prevDate));
                                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@endBaseDate", nextDate));
                                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@emp_Id", emp_Id));

                                using (var result = cmd.ExecuteReader())
                                {
                                    while (result.Read())
                                    {
                                        var item = new beMobileAppJobSession();
                                        SetObjectValues(item, result);
                                        Result.Add(item);
                                    }

                                    // If a later row fails, the rows already read stay in Result,
                                    // since the list is returned as built so far.
                                    db.CloseConnection(con);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ExLog.HandleException(ex, sp);
                        db.CloseConnection(con);
                    }
              }
            }
            catch (Exception ex)
            {
                // This outer handler logs through the class's own HandleException, which stores
                // the same kind of row as ExLog.HandleException.
                HandleException(ex, sp);
            }
            return Result;
        }

        /// <summary>
        /// Fetches the employee's sessions of the date range from the web service; the dates travel
        /// as ticks. Any failure gives an empty list.
        /// </summary>
        public async Task<List<beMobileAppJobSession>> SelectAllRecordsToUpdateWebService(DateTime prevDate, DateTime nextDate, int emp_Id)
        {
            sp = "SelectAllRecordsToUpdateWebService";
            List<beMobileAppJobSession> Result = new List<beMobileAppJobSession>();
            try
            {
                var client = new HttpClient() { MaxResponseContentBufferSize = 256000 };
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The dates go in the path as raw tick counts; one day is 864000000000 ticks, so
                // two dates a day apart give path segments that differ by that amount.
                var Resultjson = await client.GetStringAsync(string.Format(url) + "GetMobileAppJobSession/" + prevDate.Ticks + "/" + nextDate.Ticks + "/" + emp_Id);

                if (Resultjson == null)
                {
                    Result = new List<beMobileAppJobSession>();
                        }
                // The list is read straight from JSON into beMobileAppJobSession, so its DateTime
                // fields are parsed by Json.NET rather than rebuilt from ticks as in the save
                // call; a JSON body of null yields a null result rather than an empty list.
                Result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<beMobileAppJobSession>>(Resultjson);
            }
            catch (Exception ex)
            {
                Result = new List<beMobileAppJobSession>();
                ExLog.HandleException(ex, sp);
            }
            return Result;
        }

        /// <summary>
        /// Copies one SqlDataReader row into the given object column by column; a NULL column
        /// leaves the property's existing value untouched, and GetOrdinal throws if a named column
        /// is missing from the result set. Typed getters need matching SQL types: bigint for the
        /// columns read with GetInt64, int for ChangedBy and Emp_Id, bit for the flags.
        /// </summary>
        public void SetObjectValues(beMobileAppJobSession mAppJobSession, System.Data.SqlClient.SqlDataReader reader)
        {
            int Ordinal_AttSess_Id = reader.GetOrdinal("AttSess_Id");
            if (!reader.IsDBNull(Ordinal_AttSess_Id))
            {
                mAppJobSession.ElretixAttSess_Id = reader.GetInt64(Ordinal_AttSess_Id);
            }

            int Ordinal_BaseDate = reader.GetOrdinal("BaseDate");
            if (!reader.IsDBNull(Ordinal_BaseDate))
            {
                mAppJobSession.BaseDate = reader.GetDateTime(Ordinal_BaseDate);
            }

            int Ordinal_ChangedBy = reader.GetOrdinal("ChangedBy");
            if (!reader.IsDBNull(Ordinal_ChangedBy))
            {
                mAppJobSession.ChangedBy = reader.GetInt32(Ordinal_ChangedBy);
            }

            int Ordinal_ChangedDate = reader.GetOrdinal("ChangedDate");
            if (!reader.IsDBNull(Ordinal_ChangedDate))
            {
                mAppJobSession.ChangedDate = reader.GetDateTime(Ordinal_ChangedDate);
            }

            int Ordinal_Details = reader.GetOrdinal("Details");
            if (!reader.IsDBNull(Ordinal_Details))
            {
                mAppJobSession.Details = reader.GetString(Ordinal_Details);
            }

            int Ordinal_Emp_Id = reader.GetOrdinal("Emp_Id");
            if (!reader.IsDBNull(Ordinal_Emp_Id))
            {
                mAppJobSession.Emp_Id = reader.GetInt32(Ordinal_Emp_Id);
            }

            int Ordinal_IsActive = reader.GetOrdinal("IsActive");
            if (!reader.IsDBNull(Ordinal_IsActive))
            {
                mAppJobSession.IsActive = reader.GetBoolean(Ordinal_IsActive);
            }

            int Ordinal_IsConfirmed = reader.GetOrdinal("IsConfirmed");
            if (!reader.IsDBNull(Ordinal_IsConfirmed))
            {
                mAppJobSession.IsConfirmed = reader.GetBoolean(Ordinal_IsConfirmed);
            }

            // JobSess_Id fills Elretix_JobSessId, the same value the save and update procedures
            // send as @jobSess_Id.
            int Ordinal_JobSess_Id = reader.GetOrdinal("JobSess_Id");
            if (!reader.IsDBNull(Ordinal_JobSess_Id))
            {
                mAppJobSession.Elretix_JobSessId = reader.GetInt64(Ordinal_JobSess_Id);
            }

            int Ordinal_MobileApp_JobSess_Id = reader.GetOrdinal("MobileApp_JobSess_Id");
            if (!reader.IsDBNull(Ordinal_MobileApp_JobSess_Id))
            {
                // The row's MobileApp_JobSess_Id is the server id, so it fills
                // ElretixMobileApp_JobSess_Id, not the local id.
                mAppJobSession.ElretixMobileApp_JobSess_Id = reader.GetInt64(Ordinal_MobileApp_JobSess_Id);
            }

            int Ordinal_Phone_AttSess_Id = reader.GetOrdinal("Phone_AttSess_Id");
            if (!reader.IsDBNull(Ordinal_Phone_AttSess_Id))
            {
                mAppJobSession.Phone_AttSessId = reader.GetInt64(Ordinal_Phone_AttSess_Id);
            }

            int Ordinal_Phone_JobSess_Id = reader.GetOrdinal("Phone_JobSess_Id");
            if (!reader.IsDBNull(Ordinal_Phone_JobSess_Id))
            {
                mAppJobSession.Phone_JobSessId = reader.GetInt64(Ordinal_Phone_JobSess_Id);
            }

            int Ordinal_UpdatePhone = reader.GetOrdinal("UpdatePhone");
            if (!reader.IsDBNull(Ordinal_UpdatePhone))
            {
                mAppJobSession.UpdatePhone = reader.GetBoolean(Ordinal_UpdatePhone);
            }
        }

        /// <summary>
        /// Looks up the local row whose Phone_JobSessId equals id, after loading the whole table
        /// into memory. No match, an empty table and a failure all return a new default
        /// beMobileAppJobSession rather than null, so callers must tell a miss by its field values.
        /// </summary>
        public beMobileAppJobSession FindOne_ByMobileApp_JobSessId(long id)
        {
            try
            {
                sp = "FindOne_ByMobileApp_JobSessId";
                if (m_AllMobileAppJobSession == null)
                    m_AllMobileAppJobSession = new List<beMobileAppJobSession>();
                var result = connection.Table<beMobileAppJobSession>().ToList();
                if (result.Count > 0)
                {
                    // If several rows share the same Phone_JobSessId, FirstOrDefault takes the
                    // first one in table order.
                    var value = result.Where(x => x.Phone_JobSessId == id).FirstOrDefault();
                    if (value == null)
                    {
                        return new beMobileAppJobSession();
                    }
                    return value;
                }
                else
                {
                    return new beMobileAppJobSession();
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return new beMobileAppJobSession();
        }

        #region  SQLite Methods   

        /// <summary>
        /// True only when the local session table has no rows; it reads every row to count them.
        /// </summary>
        public bool IsTableEmpty()
        {
            var result = connection.Table<beMobileAppJobSession>().ToList();
            if (result.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces the cache with every local row and returns it; on failure the cache keeps its
        /// old contents and a new empty list is returned instead.
        /// </summary>
        public List<beMobileAppJobSession> SelectTableMobileAppJobSession()
        {
            try
            {
                sp = "SelectTableMobileAppJobSession()";
                //Create new list if needed
                if (m_AllMobileAppJobSession == null)
                    m_AllMobileAppJobSession = new List<beMobileAppJobSession>();

                m_AllMobileAppJobSession = connection.Table<beMobileAppJobSession>().ToList();

            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return new List<beMobileAppJobSession>();
            }
            return m_AllMobileAppJobSession;

        }

        /// <summary>
        /// Returns false instead of throwing, and SaveMobileJobSess ignores the result, so a failed
        /// local write shows only in the exception log.
        /// </summary>
        public bool InsertTableMobileJobSession(beMobileAppJobSession MobileAppJobSession)
        {
            try
            {
                sp = "InsertTableMobileJobSession()";
                connection.Insert(MobileAppJobSession);
                return true;
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return false;
            }

        }
        /// <summary>
        /// sqlite-net updates the row by the entity's primary key and returns a count rather than
        /// failing when no row matches, so true here does not prove that a row changed.
        /// </summary>
        public bool UpdateTableMobileAppJobSession(beMobileAppJobSession MobileAppJobSession)
        {
            try
            {
                sp = "UpdateTableMobileAppJobSession()";
                connection.Update(MobileAppJobSession);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex, sp);
                return false;
            }

        }

        /// <summary>
        /// Passes the row to the exception log; ExLog.InsertTableExceptionLog catches its own
        /// failures and returns false, but that result is dropped, so this returns true unless the
        /// call itself throws.
        /// </summary>
        public bool InsertTableExceptionLog(beExceptionLog exceptionLog)
        {
            try
            {

                ExLog.InsertTableExceptionLog(exceptionLog);
                return true;
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return false;
            }

        }

        /// <summary>
        /// Builds a log row from the exception message and the operation name and stores it through
        /// InsertTableExceptionLog; it returns false on every path so a caller can use it as a
        /// failure result.
        /// </summary>
        public bool HandleException(Exception ex, string sp)
        {
            /*Creating exception variable to send*/

            beExceptionLog exceptionLog = new beExceptionLog()
            {
                ExceptionMessage = ex.Message,
                Method = sp
            };
            /* store Exception log*/
            InsertTableExceptionLog(exceptionLog);
            return false;
        }
        #endregion
    }
}
