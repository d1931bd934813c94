/*
 * Keeps biometric hand-punch logs in two stores: a SQL Server database reached through stored
 * procedures when Connectivity reports internet, and a local SQLite file that each completed save
 * also writes to. The methods share a cached list, m_AllBioHandPunchLog. SaveHandPunchLog appends
 * to it, SelectTableBioHandPunchLog replaces it with the SQLite rows, and the lookup methods load
 * it lazily. Server ids live in Log_IdElretix and AtteSess_IdElretix, local ids in Log_Id and
 * AtteSess_Id. Export walks active, non-pre-confirmed local logs that already have a server id. It
 * copies the server's attendance session id onto related job and attendance sessions, saves a
 * follow-up log per session and deactivates the original.
 */
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace GalroTo.BusinessLogic
{
    public class blBioHandPunchLog
    {
        /// <summary>
        /// Operation name handed to HandleException. Each method that sets it does so before its
        /// work, and being a field it holds whatever the last call set, including calls nested
        /// inside Export.
        /// </summary>
        private string sp = string.Empty;
        private DB db = new DB();
        private blExceptionLog ExLog = new blExceptionLog();

        /// <summary>
        /// Shared in-memory list that mixes rows loaded from SQLite with logs appended by
        /// SaveHandPunchLog, so it can hold entries never read back from the local file.
        /// </summary>
        private List<beBioHandPunchLog> m_AllBioHandPunchLog;

        /// <summary>
        /// Holds the connection opened by the most recent server call; the catch in
        /// SelectOneBioHandPunchLogById closes it through this field.
        /// </summary>
        private SqlConnection con;

        private Connectivity connectivity = new Connectivity();

        /// <summary>
        /// Local SQLite file under DB.Folder, opened once per instance and used by IsTableEmpty and
        /// every method in the SQLite region.
        /// </summary>
        private SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(System.IO.Path.Combine(GalroTo.BusinessEntities.DB.Folder, GalroTo.Models.g_enm_DatabaseName.elretix.ToString()), true);

        /// <summary>
        /// Used only by Export, to find and update the job and attendance sessions tied to a log.
        /// </summary>
        blJobSession m_blJobSession = new blJobSession();
        blAttendanceSession m_blAttendanceSession = new blAttendanceSession();

        /// <summary>
        /// Online, it runs the insert procedure first; offline, it marks the log PreConfirmed. When
        /// no exception escapes, it then writes the log to SQLite. Logs saved offline are therefore
        /// skipped by Export, which filters on !PreConfirmed.
        /// </summary>
        public void SaveHandPunchLog(beBioHandPunchLog handPunchLog)
        {
            sp = "procBioHandPunchLog_I";

            try
            {
                if (m_AllBioHandPunchLog == null)
                {
                    m_AllBioHandPunchLog = new List<beBioHandPunchLog>();
                }

                if (connectivity.DoIHaveInternet())
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (SqlCommand com = new SqlCommand(sp, con))
                        {
                            com.CommandType = CommandType.StoredProcedure;

                            com.Parameters.Add(new SqlParameter("@bioHandPunch_Id", 1));
                            com.Parameters.Add(new SqlParameter("@changedBy", handPunchLog.ChangedBy));
                            com.Parameters.Add(new SqlParameter("@changedDate", handPunchLog.ChangedDate));
                            com.Parameters.Add(new SqlParameter("@isActive", handPunchLog.IsActive));
                            com.Parameters.Add(new SqlParameter("@logDate", handPunchLog.LogDate));
                            com.Parameters.Add(new SqlParameter("@logDetails", handPunchLog.LogDetails));
                            com.Parameters.Add(new SqlParameter("@logIdentifier", handPunchLog.LogIdentifier));
                            com.Parameters.Add(new SqlParameter("@operatorId", handPunchLog.OperatorId));
                            com.Parameters.Add(new SqlParameter("@userId", handPunchLog.UserId));

                            com.Parameters.Add(new SqlParameter("@attSess_Id", handPunchLog.AtteSess_IdElretix));

                            // The current Log_IdElretix is passed in, but the parameter is
                            // output-only, so the procedure's value replaces it after execution.
                            SqlParameter log_Id = com.Parameters.Add(new SqlParameter("@log_Id", handPunchLog.Log_IdElretix));
                            log_Id.Direction = ParameterDirection.Output;

                            try
                            {
                                com.ExecuteNonQuery();

                                // A NULL output maps to -1; otherwise the boxed value must be a
                                // bigint, since unboxing an int to long throws and lands in the
                                // catch below. Example: the procedure returns 57, so Log_IdElretix
                                // becomes 57.
                                long res = Convert.IsDBNull(log_Id.Value) ? -1 : (long)log_Id.Value;
                                handPunchLog.Log_IdElretix = res;

                                db.CloseConnection(con);

                                // Only a successful server insert reaches the cache here; on
                                // failure the catch logs the error and the local save below still
                                // runs with Log_IdElretix unchanged.
                                m_AllBioHandPunchLog.Add(handPunchLog);
                            }
                            catch (Exception ex)
                            {
                                ExLog.HandleException(ex, sp);
                                db.CloseConnection(con);
                            }
                        }
                    }
                }
                else
                {
                    // No server id is obtained, so this flag keeps the log out of Export's
                    // candidates.
                    handPunchLog.PreConfirmed = true;

                    m_AllBioHandPunchLog.Add(handPunchLog);
                }

                // Local database

                if (handPunchLog.Log_Id < 0)
                {
                    // A negative local Log_Id inserts a new SQLite row; any other value updates
                    // the existing one. A failure that escapes the inner try, such as opening the
                    // connection, goes to the outer catch and skips this local write.
                    InsertTableBioHandPunchLog(handPunchLog);
                }
                else
                {
                    UpdateTableBioHandPunchLog(handPunchLog);
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Offline, or when no row matches, returns a new blank object rather than null. If several
        /// rows come back, each row's non-NULL columns overwrite the previous values, so the last
        /// row wins per column.
        /// </summary>
        public beBioHandPunchLog SelectOneBioHandPunchLogById(long id)
        {
            beBioHandPunchLog beBioHandPunchLog = new beBioHandPunchLog();
            sp = "procBioHandPunchLog_GetByLog_Id";

            try
            {
                if (connectivity.DoIHaveInternet())
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (SqlCommand com = new SqlCommand(sp, con))
                        {
                            com.CommandType = CommandType.StoredProcedure;
                            com.Parameters.Add(new SqlParameter("@log_Id", id));

                            using (SqlDataReader reader = com.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    SetObjectValues(beBioHandPunchLog, reader);
                                }
                                db.CloseConnection(con);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                db.CloseConnection(con);
            }

            return beBioHandPunchLog;
        }

        /// <summary>
        /// NULL columns leave the object's current values. Each Get call must match the column's
        /// SQL type, bigint for the GetInt64 ids and int for ChangedBy, or it throws.
        /// </summary>
        public void SetObjectValues(beBioHandPunchLog bioHandPunchLog, SqlDataReader reader)
        {
            int iBioHandPunch_Id = reader.GetOrdinal("BioHandPunch_Id");

            if (!reader.IsDBNull(iBioHandPunch_Id))
            {
                bioHandPunchLog.BioHandPunch_Id = reader.GetInt64(iBioHandPunch_Id);
            }

            int changedBy = reader.GetOrdinal("ChangedBy");

            if (!reader.IsDBNull(changedBy))
            {
                bioHandPunchLog.ChangedBy = reader.GetInt32(changedBy);
            }

            int changedDate = reader.GetOrdinal("ChangedDate");

            if (!reader.IsDBNull(changedDate))
            {
                bioHandPunchLog.ChangedDate = reader.GetDateTime(changedDate);
            }

            int isActive = reader.GetOrdinal("IsActive");

            if (!reader.IsDBNull(isActive))
            {
                bioHandPunchLog.IsActive = reader.GetBoolean(isActive);
            }

            int logDate = reader.GetOrdinal("LogDate");

            if (!reader.IsDBNull(logDate))
            {
                bioHandPunchLog.LogDate = reader.GetDateTime(logDate);
            }

            int logDetails = reader.GetOrdinal("LogDetails");

            if (!reader.IsDBNull(logDetails))
            {
                bioHandPunchLog.LogDetails = reader.GetString(logDetails);
            }

            int logIdentifier = reader.GetOrdinal("LogIdentifier");

            if (!reader.IsDBNull(logIdentifier))
            {
                bioHandPunchLog.LogIdentifier = reader.GetString(logIdentifier);
            }

            int log_Id = reader.GetOrdinal("Log_Id");

            if (!reader.IsDBNull(log_Id))
            {
                // The server's Log_Id and AttSess_Id go into the *Elretix properties, not into the
                // local Log_Id or AtteSess_Id.
                bioHandPunchLog.Log_IdElretix = reader.GetInt64(log_Id);
            }

            int attSess_Id = reader.GetOrdinal("AttSess_Id");

            if (!reader.IsDBNull(attSess_Id))
            {
                bioHandPunchLog.AtteSess_IdElretix = reader.GetInt64(attSess_Id);
            }

            int userId = reader.GetOrdinal("UserId");

            if (!reader.IsDBNull(userId))
            {
                bioHandPunchLog.UserId = reader.GetString(userId);
            }

            int operatorId = reader.GetOrdinal("OperatorId");

            if (!reader.IsDBNull(operatorId))
            {
                bioHandPunchLog.OperatorId = reader.GetString(operatorId);
            }
        }

        /// <summary>
        /// Loads every local row just to count them; true when SQLite holds none.
        /// </summary>
        public bool IsTableEmpty()
        {
            if (connection.Table<beBioHandPunchLog>().ToList().Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region SQLite

        /// <summary>
        /// Active local logs with no server attendance session id yet, meaning a negative
        /// AtteSess_IdElretix.
        /// </summary>
        public List<beBioHandPunchLog> ConfirmRecords()
        {
            return connection.Table<beBioHandPunchLog>().Where(x => x.IsActive == true && x.AtteSess_IdElretix < 0).ToList<beBioHandPunchLog>();
        }

        /// <summary>
        /// Replaces the shared cache with all SQLite rows and returns that same list, so a caller
        /// that changes it changes the cache. On failure the cache keeps its previous contents and
        /// a separate empty list is returned.
        /// </summary>
        public List<beBioHandPunchLog> SelectTableBioHandPunchLog()
        {
            try
            {
                sp = "SelectTableBioHandPunchLog";

                if (m_AllBioHandPunchLog == null)
                {
                    m_AllBioHandPunchLog = new List<beBioHandPunchLog>();
                }

                m_AllBioHandPunchLog = connection.Table<beBioHandPunchLog>().ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return new List<beBioHandPunchLog>();
            }

            return m_AllBioHandPunchLog;
        }

        public List<beBioHandPunchLog> SelectTableBioHandPunchLogSent()
        {
            List<beBioHandPunchLog> sent;
            try
            {
                if (m_AllBioHandPunchLog == null)
                {
                    m_AllBioHandPunchLog = new List<beBioHandPunchLog>();
                }

                // Only logs that have a positive server id, meaning they reached the server. The
                // shared cache keeps all logs.
                sent = connection.Table<beBioHandPunchLog>().Where(x => x.Log_IdElretix > 0).ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return new List<beBioHandPunchLog>();
            }

            return sent;
        }

        /// <summary>
        /// Appends every SQLite row without clearing the cache, so calling it after the cache was
        /// loaded adds a second copy of each row.
        /// </summary>
        public void SelectTableAddBioHandPunchLog()
        {
            try
            {
                sp = "SelectTableAddBioHandPunchLog";

                if (m_AllBioHandPunchLog == null)
                {
                    m_AllBioHandPunchLog = new List<beBioHandPunchLog>();
                }

                m_AllBioHandPunchLog.AddRange(connection.Table<beBioHandPunchLog>().ToList());
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// True on success; on failure, whatever HandleException returns. Update and Delete below
        /// follow the same rule.
        /// </summary>
        public bool InsertTableBioHandPunchLog(beBioHandPunchLog handPunchLog)
        {
            try
            {
                sp = "InsertTableBioHandPunchLog";

                connection.Insert(handPunchLog);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool UpdateTableBioHandPunchLog(beBioHandPunchLog handPunchLog)
        {
            try
            {
                sp = "UpdateTableBioHandPunchLog";

                connection.Update(handPunchLog);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool DeleteTableBioHandPunchLog(beBioHandPunchLog handPunchLog)
        {
            try
            {
                sp = "DeleteTableBioHandPunchLog";

                connection.Delete(handPunchLog);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }


        /// <summary>
        /// Loads the cache from SQLite only while it is null. Otherwise it searches whatever the
        /// cache holds, including logs appended by SaveHandPunchLog, and returns an empty list when
        /// nothing matches.
        /// </summary>
        public List<beBioHandPunchLog> SelectOneTablebeBioHandPunchLogByAttSess(long attSess_Id)
        {
            if (m_AllBioHandPunchLog == null)
            {
                m_AllBioHandPunchLog = SelectTableBioHandPunchLog();
            }

            // Compares against the local AtteSess_Id, not the server AtteSess_IdElretix.
            List<beBioHandPunchLog> beBioHandPunchLogs = m_AllBioHandPunchLog.FindAll(delegate (beBioHandPunchLog beL) { return beL.AtteSess_Id == attSess_Id && beL.IsActive == true; });
            if (beBioHandPunchLogs == null)
            {
                beBioHandPunchLogs = new List<beBioHandPunchLog>();
            }
            return beBioHandPunchLogs;
        }

        /// <summary>
        /// Returns the first active log with this local Log_Id; a miss gives a new blank object, so
        /// a null check cannot detect it.
        /// </summary>
        public beBioHandPunchLog SelectOneTablebeBioHandPunchLogById(long log_Id)
        {
            if (m_AllBioHandPunchLog == null)
            {
                m_AllBioHandPunchLog = SelectTableBioHandPunchLog();
            }

            var beBioHandPunchLogs = m_AllBioHandPunchLog.Find(delegate (beBioHandPunchLog beL) { return beL.Log_Id == log_Id && beL.IsActive == true; });
            if (beBioHandPunchLogs == null)
            {
                beBioHandPunchLogs = new beBioHandPunchLog();
            }
            return beBioHandPunchLogs;
        }

        #endregion
        
        /// <summary>
        /// Refreshes the cache from SQLite, then loops over a separate filtered copy, which lets
        /// SaveHandPunchLog append to the cache inside the loop without disturbing the iteration.
        /// </summary>
        public void Export()
        {
            List<beBioHandPunchLog> beBioHandPunchLogs = SelectTableBioHandPunchLog().Where(x => x.IsActive && !x.PreConfirmed).ToList();

            if (beBioHandPunchLogs.Count > 0)
            {
                foreach (beBioHandPunchLog beH in beBioHandPunchLogs)
                {
                    if (beH.Log_IdElretix > 0)
                    {
                        // Asks the server which attendance session it linked to this log. If none
                        // above zero comes back, for example offline, the log stays active and is
                        // tried again on the next Export.
                        beH.AtteSess_IdElretix = SelectOneBioHandPunchLogById(beH.Log_IdElretix).AtteSess_IdElretix;

                        if (beH.AtteSess_IdElretix > 0)
                        {
                            foreach (beAttendanceSession beAttSess in m_blAttendanceSession.SelectAllConfirmedRecords(beH.Log_Id))
                            {
                                // Job sessions are reloaded once per attendance session and
                                // matched by local AttSess_Id. Each one gets the server session
                                // id, but only those with JobSess_Id above zero are saved.
                                foreach (beJobSession beJobSess in m_blJobSession.SelectAll(true).Where(x => x.AttSess_Id == beAttSess.AttSess_Id).ToList())
                                {
                                    beJobSess.AttSess_IdElretix = beH.AtteSess_IdElretix;
                                    
                                    if (beJobSess.JobSess_Id > 0)
                                    {
                                        m_blJobSession.SaveJobSession(beJobSess);
                                    }
                                }

                                // ClockOut must have a value: .Value on an empty nullable throws,
                                // and Export has no catch, so the run stops there.
                                beBioHandPunchLog handPunch = new beBioHandPunchLog {
                                    LogIdentifier = "PHONE_APP",
                                    LogDate = beAttSess.ClockOut.Value,
                                    UserId = Settings.HandPunchId.ToString(),
                                    OperatorId = "0000000000",
                                    IsActive = true,
                                    ChangedBy = Settings.Emp_Id,
                                    ChangedDate = DateTime.Now,
                                    BioHandPunch_Id = beH.BioHandPunch_Id,
                                    LogDetails = "User '" + Settings.HandPunchId + "' identity has been verified.",
                                    AtteSess_IdElretix = beH.AtteSess_IdElretix
                                };

                                // Takes the same online/offline path as any new log, including the
                                // local SQLite write.
                                SaveHandPunchLog(handPunch);

                                // Only sessions without a server id get one; an existing id is not
                                // overwritten.
                                if (beAttSess.AttSess_IdElretix < 0)
                                {
                                    beAttSess.AttSess_IdElretix = beH.AtteSess_IdElretix;
                                    m_blAttendanceSession.UpdateTableAttendanceSession(beAttSess);
                                }
                            }

                            // Deactivating the log and saving it locally keeps it out of later
                            // Export runs, which select only active logs.
                            beH.IsActive = false;
                            UpdateTableBioHandPunchLog(beH);
                        }
                    }
                }
            }
        }
    }
}
