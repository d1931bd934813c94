/*
 * Keeps job session records in an in-memory list that mirrors a local SQLite table, and reads
 * remote rows from SQL Server stored procedures when asked. The list starts as null; the lookup
 * methods load it from the local table on first use, and SaveJobSession, UpdateJobSession and
 * UpdateTableJobSession change the table and swap the matching list entry together. Remote rows
 * pass through setObjectValues, which copies each column into a new entity, putting ids into the
 * Elretix properties. Export reloads the list, then rewrites every local row whose Changed flag is
 * set so it ends stored with the flag cleared. Several methods set the field sp, and its current
 * value is passed to the exception log as context.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using SQLite;

namespace GalroTo.BusinessLogic
{
    /// <summary>
    /// Each instance opens its own SQLite connection and holds its own list, so entries cached by
    /// one instance are not seen by another until that one reloads from the table.
    /// </summary>
    public class blJobSession
    {
        #region Variable Declaration
        /// <summary>
        /// Null until SelectAll(true), SelectTableJobSession, SelectTableAddJobSession,
        /// InitializeListExport or GetJobSessionByAttSess sets it. SaveJobSession, UpdateJobSession
        /// and UpdateTableJobSession call Find on it directly, so one of the loaders must run
        /// first.
        /// </summary>
        private List<beJobSession> m_AllJobSession;
        /// <summary>
        /// Set by SelectAll, SaveJobSession, UpdateJobSession and GetJobSession; the offline
        /// methods do not set it and pass whatever value it already holds to the exception log.
        /// </summary>
        string sp = string.Empty;
        /// <summary>
        /// Supplies, opens and closes the SQL Server connections used by the remote reads.
        /// </summary>
        private DB db = new DB();
        const string offlineDbPath = "elretixlocal.db";
        private blExceptionLog ExLog = new blExceptionLog();
        Connectivity connectivity = new Connectivity();
        /// <summary>
        /// Opened when the instance is constructed, on a file inside DB.Folder named by the enum
        /// member's text; the true argument makes SQLite-net store DateTime values as ticks.
        /// </summary>
        SQLiteConnection connection = new SQLiteConnection(System.IO.Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);

        /// <summary>
        /// Used by GetJobSessionByAttSess for its using block; GetJobSession declares its own local
        /// connection instead.
        /// </summary>
        SqlConnection con;
        #endregion

        /// <summary>
        /// With refresh false, returns the list as it stands, which is null before any load; with
        /// true, replaces it with every row of the local table. No remote query runs here.
        /// </summary>
        public List<beJobSession> SelectAll(bool refresh)
        {
            sp = "SelectAllJobSession";

            //SQLL ITE OFFLINE

            if (refresh != true)
            {
                return m_AllJobSession;
            }

            SelectTableJobSession();
            return m_AllJobSession;
        }

        /// <summary>
        /// Writes to the local table only. An entity with a positive JobSess_Id is updated in
        /// place; one with an id of zero or less is inserted and added to the list. Errors inside
        /// the try are logged rather than thrown.
        /// </summary>
        public void SaveJobSession(beJobSession beJobSession)
        {
            sp = "procJobSession_I";
            // Finds an earlier cached entry with the same id, or null; the incoming object is
            // added once, below.
            beJobSession be = m_AllJobSession.Find(beJ => beJ.JobSess_Id == beJobSession.JobSess_Id);

            //SQLL ITE  OFFLINE


            try
            {
                // Set before the write so the stored row carries the flag that Export looks for.
                beJobSession.Changed = true;
                // Example: JobSess_Id 12 goes to UpdateTableJobSession, which also swaps the
                // cached entry, so this branch needs no list change of its own.
                if (beJobSession.JobSess_Id > 0)
                {
                    UpdateTableJobSession(beJobSession);
                }
                else
                {
                    // Example: with JobSess_Id 0, a cached entry that also has id 0 is dropped,
                    // and after the insert the incoming object is the one kept at the end of the
                    // list.
                    m_AllJobSession.Remove(be);
                    InsertTableJobSession(beJobSession);
                    m_AllJobSession.Add(beJobSession);
                }

            }
            catch (Exception e)
            {
                ExLog.HandleException(e, sp);
            }
        }

        /// <summary>
        /// Makes the same local write as SaveJobSession under a different operation name; the only
        /// difference is the catch block, which re-adds the entry found before the try.
        /// </summary>
        public void UpdateJobSession(beJobSession beJobSession)
        {
            sp = "procJobSession_U";

            //SQLL ITE  OFFLINE
            beJobSession be = m_AllJobSession.Find(beJ => beJ.JobSess_Id == beJobSession.JobSess_Id);

            try
            {
                beJobSession.Changed = true;
                if (beJobSession.JobSess_Id > 0)
                {
                    UpdateTableJobSession(beJobSession);
                }
                else
                {
                    m_AllJobSession.Remove(be);
                    InsertTableJobSession(beJobSession);
                    m_AllJobSession.Add(beJobSession);
                }

            }
            catch (Exception e)
            {
                // Puts back the entry found before the try, which the else branch may already have
                // removed from the list.
                m_AllJobSession.Add(be);
                ExLog.HandleException(e, sp);

            }
        }

        /// <summary>
        /// The remote query runs only while the cache is null. Once the cache is set, the cached
        /// sessions of attId are returned.
        /// </summary>
        public List<beJobSession> GetJobSessionByAttSess(long attId)
        {
            if (m_AllJobSession == null)
            {
                // Declared locally, so the field sp keeps its earlier value while the log still
                // receives this procedure's name.
                string sp = "procJobSession_GetByAttSess_Id";
                // The remote rows become the whole list; nothing from the local table is merged
                // into it.
                m_AllJobSession = new List<beJobSession>();

                try
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (SqlCommand cmd = new SqlCommand(sp, con))
                        {
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            // attId is the stored procedure's only parameter.
                            cmd.Parameters.Add(new SqlParameter("@attSess_Id", attId));

                            using (SqlDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    beJobSession b = new beJobSession();
                                    setObjectValues(b, dr);
                                    m_AllJobSession.Add(b);
                                }
                                db.CloseConnection(con);

                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ExLog.HandleException(e, sp);
                    // On failure the list keeps whatever rows were read so far, possibly none, and
                    // is still filtered below.
                    db.CloseConnection(con);
                }
            }
            // Matches every cached session with this AttSess_Id, active or not; returns an empty
            // list when none match.
            return m_AllJobSession.FindAll(Job => Job.AttSess_Id == attId);
        }

        /// <summary>
        /// Returns only the active sessions of attId from the cached list, loading the list from
        /// the local table first if it is null.
        /// </summary>
        public List<beJobSession> FindOneByAttSess(long attId, bool getIfNotFound)
        {
            // SelectAll(true) leaves the list non-null even when the table read fails, because
            // SelectTableJobSession creates an empty list before reading.
            if (m_AllJobSession == null) { SelectAll(true); }
            List<beJobSession> lst = m_AllJobSession.FindAll(Job => Job.AttSess_Id == attId && Job.IsActive == true);
            if (lst.Count == 0)
            {
                if (getIfNotFound == true)
                {
                    try
                    {
                        // The list is non-null by this point, so GetJobSessionByAttSess filters
                        // the cache with no remote query; since no active session matched, what it
                        // returns are the inactive sessions of attId.
                        lst = GetJobSessionByAttSess(attId);
                        m_AllJobSession.AddRange(lst);
                    }

                    catch (Exception e)
                    {
                        ExLog.HandleException(e, sp);
                    }
                }
            }

            return lst;
        }


        /// <summary>
        /// id is an attendance session id. Picks the active session with the latest Stop from the
        /// cached list only, with no remote fallback; when there is none it returns a new empty
        /// entity, never null.
        /// </summary>
        internal beJobSession FindLastJobSess(long id)
        {
            beJobSession be = new beJobSession();
            List<beJobSession> listSess = new List<beJobSession>();
            // Example: active sessions stopping at 09:00 and 11:30 sort with 11:30 first, so the
            // 11:30 session is returned.
            listSess = SortByClockOutDesc(FindOneByAttSess(id, false));
            if (listSess.Count > 0)
            {
                be = listSess.First();
            }
            else
            {
                be = new beJobSession();
            }
            return be;
        }

        /// <summary>
        /// Reads one session by its remote id straight from SQL Server, neither reading nor
        /// updating the cached list. The first row read is returned; with no rows, or after an
        /// error, a new entity with default values comes back.
        /// </summary>
        public beJobSession GetJobSession(int jobSess_Id, bool isActive, bool galroTo)
        {
            List<beJobSession> lst = new List<beJobSession>();
            sp = "procJobSession_GetByJobSess_Id";
            // Shadows the field con, so the field is left untouched here.
            SqlConnection con = null;
            try
            {
                using (con = db.GetConnection())
                {
                    db.OpenConnection(con);

                    using (SqlCommand cmd = new SqlCommand(sp, con))
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("@jobSess_Id", jobSess_Id));

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {

                            while (dr.Read())
                            {
                                beJobSession b = new beJobSession();
                                setObjectValues(b, dr);
                                lst.Add(b);
                            }
                            db.CloseConnection(con);

                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExLog.HandleException(e, sp);
                db.CloseConnection(con);
            }

            if (lst.Count > 0)
            {
                return lst[0];
            }
            else
            {
                return new beJobSession();
            }
        }

        /// <summary>
        /// Copies one reader row into the entity. Every column except TotalAutoLabor must be
        /// present, because GetOrdinal throws on an unknown name, and each typed getter must match
        /// the column's SQL type. A NULL column leaves that property at the value it already had.
        /// </summary>
        public void setObjectValues(beJobSession beJobSession, SqlDataReader reader)
        {
            int jobIdx = reader.GetOrdinal("JobSess_Id");
            // Remote ids go into the Elretix properties. The local JobSess_Id and AttSess_Id
            // properties are not set here.
            if (!reader.IsDBNull(jobIdx)) { beJobSession.JobSess_IdElretix = reader.GetInt64(jobIdx); }

            int burOvIdx = reader.GetOrdinal("BurdenOverride");
            if (!reader.IsDBNull(burOvIdx)) { beJobSession.BurdenOverride = reader.GetBoolean(burOvIdx); }

            int burSIdx = reader.GetOrdinal("BurdenStart");
            if (!reader.IsDBNull(burSIdx)) { beJobSession.BurdenStart = reader.GetDateTime(burSIdx); }

            int itarIdx = reader.GetOrdinal("ITAR");
            if (!reader.IsDBNull(itarIdx)) { beJobSession.ITAR = reader.GetBoolean(itarIdx); }

            int abtIdx = reader.GetOrdinal("AutoBreakTotal");
            if (!reader.IsDBNull(abtIdx)) { beJobSession.AutoBreakTotal = reader.GetDateTime(abtIdx); }

            int attSessIdx = reader.GetOrdinal("AttSess_Id");
            if (!reader.IsDBNull(attSessIdx)) { beJobSession.AttSess_IdElretix = reader.GetInt64(attSessIdx); }

            int abpIdx = reader.GetOrdinal("AutoBreakPaid");
            if (!reader.IsDBNull(abpIdx)) { beJobSession.AutoBreakPaid = reader.GetDateTime(abpIdx); }

            int baseDidx = reader.GetOrdinal("BaseDate");
            if (!reader.IsDBNull(baseDidx)) { beJobSession.BaseDate = reader.GetDateTime(baseDidx); }

            int bPRidx = reader.GetOrdinal("BasePayRate");
            if (!reader.IsDBNull(bPRidx)) { beJobSession.BasePayRate = reader.GetDecimal(bPRidx); }

            int abuIdx = reader.GetOrdinal("AutoBreakUnpaid");
            if (!reader.IsDBNull(abuIdx)) { beJobSession.AutoBreakUnpaid = reader.GetDateTime(abuIdx); }

            int alPIdx = reader.GetOrdinal("AutoLaborParent");
            if (!reader.IsDBNull(alPIdx)) { beJobSession.AutoLaborParent = reader.GetInt64(alPIdx); }

            int cdIdx = reader.GetOrdinal("ChangedDate");
            if (!reader.IsDBNull(cdIdx))
            {
                // ChangedDate and ChangedDateOriginal receive the same loaded value; OperComplete
                // and OperComplete_ORIG below are filled the same way.
                beJobSession.ChangedDate = reader.GetDateTime(cdIdx);
                beJobSession.ChangedDateOriginal = reader.GetDateTime(cdIdx);
            }

            int cbIdx = reader.GetOrdinal("ChangedBy");
            if (!reader.IsDBNull(cbIdx)) { beJobSession.ChangedBy = reader.GetInt32(cbIdx); }

            int eIdx = reader.GetOrdinal("Emp_Id");
            if (!reader.IsDBNull(eIdx)) { beJobSession.Emp_Id = reader.GetInt32(eIdx); }

            int dIdx = reader.GetOrdinal("Dept_Id");
            if (!reader.IsDBNull(dIdx)) { beJobSession.Dept_Id = reader.GetInt32(dIdx); }

            // The hour totals here and the break, prorated and location totals below are read with
            // GetDateTime, so those columns must hold datetime data rather than numbers.
            int htIdx = reader.GetOrdinal("HoursTotal");
            if (!reader.IsDBNull(htIdx)) { beJobSession.HoursTotal = reader.GetDateTime(htIdx); }


            int hpIdx = reader.GetOrdinal("HoursPaid");
            if (!reader.IsDBNull(hpIdx)) { beJobSession.HoursPaid = reader.GetDateTime(hpIdx); }

            int iaIdx = reader.GetOrdinal("IsActive");
            if (!reader.IsDBNull(iaIdx)) { beJobSession.IsActive = reader.GetBoolean(iaIdx); }

            int huIdx = reader.GetOrdinal("HoursUnpaid");
            if (!reader.IsDBNull(huIdx)) { beJobSession.HoursUnpaid = reader.GetDateTime(huIdx); }

            int iCnfIdx = reader.GetOrdinal("IsConfirmed");
            if (!reader.IsDBNull(iCnfIdx)) { beJobSession.IsConfirmed = reader.GetBoolean(iCnfIdx); }

            int isPaidIdx = reader.GetOrdinal("IsPaid");
            if (!reader.IsDBNull(isPaidIdx)) { beJobSession.IsPaid = reader.GetBoolean(isPaidIdx); }

            int isPausedIdx = reader.GetOrdinal("IsPaused");
            if (!reader.IsDBNull(isPausedIdx)) { beJobSession.IsPaused = reader.GetBoolean(isPausedIdx); }

            int jIdx = reader.GetOrdinal("Job_Id");
            if (!reader.IsDBNull(jIdx)) { beJobSession.Job_Id = reader.GetInt64(jIdx); }

            int lIdx = reader.GetOrdinal("Loc_Id");
            if (!reader.IsDBNull(lIdx)) { beJobSession.Loc_Id = reader.GetInt32(lIdx); }

            int noIdx = reader.GetOrdinal("Note");
            if (!reader.IsDBNull(noIdx)) { beJobSession.Note = reader.GetString(noIdx); }

            int oIdx = reader.GetOrdinal("Offline");
            if (!reader.IsDBNull(oIdx)) { beJobSession.Offline = reader.GetBoolean(oIdx); }

            int modeIdx = reader.GetOrdinal("Mode");
            if (!reader.IsDBNull(modeIdx)) { beJobSession.Mode = reader.GetString(modeIdx); }

            int multiplierIdx = reader.GetOrdinal("Multiplier");
            if (!reader.IsDBNull(multiplierIdx)) { beJobSession.Multiplier = reader.GetDecimal(multiplierIdx); }

            int mPACidx = reader.GetOrdinal("MultiplierPayAcc_Id");
            if (!reader.IsDBNull(mPACidx)) { beJobSession.MultiplierPayAcc_Id = reader.GetInt32(mPACidx); }

            int operCIdx = reader.GetOrdinal("OperComplete");
            if (!reader.IsDBNull(operCIdx))
            {
                beJobSession.OperComplete = reader.GetBoolean(operCIdx);
                beJobSession.OperComplete_ORIG = reader.GetBoolean(operCIdx);
            }

            int opeOEidx = reader.GetOrdinal("OperOutOfSeqEmp_Id");
            if (!reader.IsDBNull(opeOEidx)) { beJobSession.OperOutOfSeqEmp_Id = reader.GetInt32(opeOEidx); }

            int oper_Id = reader.GetOrdinal("Oper_Id");
            if (!reader.IsDBNull(oper_Id)) { beJobSession.Oper_Id = reader.GetInt64(oper_Id); }

            int pay_Id = reader.GetOrdinal("PayAcc_Id");
            if (!reader.IsDBNull(pay_Id)) { beJobSession.PayAcc_Id = reader.GetInt32(pay_Id); }

            int prohIdx = reader.GetOrdinal("ProHoursTotal");
            if (!reader.IsDBNull(prohIdx)) { beJobSession.ProHoursTotal = reader.GetDateTime(prohIdx); }

            int proabtIdx = reader.GetOrdinal("ProAutoBreakTotal");
            if (!reader.IsDBNull(proabtIdx)) { beJobSession.ProAutoBreakTotal = reader.GetDateTime(proabtIdx); }

            int propabIdx = reader.GetOrdinal("ProAutoBreakPaid");
            if (!reader.IsDBNull(propabIdx)) { beJobSession.ProAutoBreakPaid = reader.GetDateTime(propabIdx); }

            int prophIdx = reader.GetOrdinal("ProHoursPaid");
            if (!reader.IsDBNull(prophIdx)) { beJobSession.ProHoursPaid = reader.GetDateTime(prophIdx); }

            int proabuIdx = reader.GetOrdinal("ProAutoBreakUnpaid");
            if (!reader.IsDBNull(proabuIdx)) { beJobSession.ProAutoBreakUnpaid = reader.GetDateTime(proabuIdx); }

            int prohuIdx = reader.GetOrdinal("ProHoursUnpaid");
            if (!reader.IsDBNull(prohuIdx)) { beJobSession.ProHoursUnpaid = reader.GetDateTime(prohuIdx); }
            int manP = reader.GetOrdinal("ManuallyProrated");
            if (!reader.IsDBNull(manP)) { beJobSession.ManuallyProrated = reader.GetBoolean(manP); }

            int manProHoursTotal = reader.GetOrdinal("ManualProHoursTotal");
            if (!reader.IsDBNull(manProHoursTotal)) { beJobSession.ManualProHoursTotal = reader.GetDateTime(manProHoursTotal); }

            int manProAutoBreakTotal = reader.GetOrdinal("ManualProAutoBreakTotal");
            if (!reader.IsDBNull(manProAutoBreakTotal)) { beJobSession.ManualProAutoBreakTotal = reader.GetDateTime(manProAutoBreakTotal); }

            int manProAutoBreakPaid = reader.GetOrdinal("ManualProAutoBreakPaid");
            if (!reader.IsDBNull(manProAutoBreakPaid)) { beJobSession.ManualProAutoBreakPaid = reader.GetDateTime(manProAutoBreakPaid); }

            int manProHoursPaid = reader.GetOrdinal("ManualProHoursPaid");
            if (!reader.IsDBNull(manProHoursPaid)) { beJobSession.ManualProHoursPaid = reader.GetDateTime(manProHoursPaid); }

            int manProAutoBreakUnpaid = reader.GetOrdinal("ManualProAutoBreakUnpaid");
            if (!reader.IsDBNull(manProAutoBreakUnpaid)) { beJobSession.ManualProAutoBreakUnpaid = reader.GetDateTime(manProAutoBreakUnpaid); }

            int manProHoursUnpaid = reader.GetOrdinal("ManualProHoursUnpaid");
            if (!reader.IsDBNull(manProHoursUnpaid)) { beJobSession.ManualProHoursUnpaid = reader.GetDateTime(manProHoursUnpaid); }

            int quantity = reader.GetOrdinal("Quantity");
            if (!reader.IsDBNull(quantity))
            {
                if (!reader.IsDBNull(quantity))
                {
                    beJobSession.Quantity = reader.GetDecimal(quantity);
                }

            }

            int proLocationHr = reader.GetOrdinal("ProLocationHours");
            if (!reader.IsDBNull(proLocationHr)) { beJobSession.ProLocationHours = reader.GetDateTime(proLocationHr); }

            int srcIdx = reader.GetOrdinal("Source");
            if (!reader.IsDBNull(srcIdx)) { beJobSession.Source = reader.GetString(srcIdx); }

            int startT = reader.GetOrdinal("StartTerminal");
            if (!reader.IsDBNull(startT)) { beJobSession.StartTerminal = reader.GetInt32(startT); }

            int startIdx = reader.GetOrdinal("Start");
            if (!reader.IsDBNull(startIdx)) { beJobSession.Start = reader.GetDateTime(startIdx); }

            int stopT = reader.GetOrdinal("StopTerminal");
            if (!reader.IsDBNull(stopT)) { beJobSession.StopTerminal = reader.GetInt32(stopT); }

            int stopIdx = reader.GetOrdinal("Stop");
            if (!reader.IsDBNull(stopIdx))
            {
                if (!reader.IsDBNull(stopIdx))
                {
                    beJobSession.Stop = reader.GetDateTime(stopIdx);
                }

            }

            int wkEndDate = reader.GetOrdinal("WeekEndingDate");
            if (!reader.IsDBNull(wkEndDate)) { beJobSession.WeekEndingDate = reader.GetDateTime(wkEndDate); }

            // TotalAutoLabor is the one column checked with ColumnExists, so result sets without
            // it still load; when present it is read as a 32-bit integer.
            if (ColumnExists(reader, "TotalAutoLabor"))
            {
                int totalAutoLabor = reader.GetOrdinal("TotalAutoLabor");
                if (!reader.IsDBNull(totalAutoLabor)) { beJobSession.TotalAutoLabor = reader.GetInt32(totalAutoLabor); }
            }

            int usesAverageBPR = reader.GetOrdinal("UsesAverageBPR");
            if (!reader.IsDBNull(usesAverageBPR)) { beJobSession.UsesAverageBPR = reader.GetBoolean(usesAverageBPR); }

            int basePayRateAverage = reader.GetOrdinal("BasePayRateAverage");
            if (!reader.IsDBNull(basePayRateAverage)) { beJobSession.BasePayRateAverage = reader.GetDecimal(basePayRateAverage); }

            int basePayRateManual = reader.GetOrdinal("BasePayRateManual");
            if (!reader.IsDBNull(basePayRateManual)) { beJobSession.BasePayRateManual = reader.GetBoolean(basePayRateManual); }

            int Run = reader.GetOrdinal("Run");
            if (!reader.IsDBNull(Run)) { beJobSession.Run = reader.GetDecimal(Run); }

            int CostCategory_Id = reader.GetOrdinal("CostCategory_Id");
            if (!reader.IsDBNull(CostCategory_Id)) beJobSession.CostCategory_Id = reader.GetInt64(CostCategory_Id);

            int TraceChange = reader.GetOrdinal("TraceChange");
            if (!reader.IsDBNull(TraceChange)) beJobSession.TraceChange = reader.GetBoolean(TraceChange);

            int TraceDataExists = reader.GetOrdinal("TraceDataExists");
            if (!reader.IsDBNull(TraceDataExists)) beJobSession.TraceDataExists = reader.GetBoolean(TraceDataExists);

            int ScrapCode = reader.GetOrdinal("ScrapCode");
            if (!reader.IsDBNull(ScrapCode)) beJobSession.ScrapCode = reader.GetInt32(ScrapCode);

            int BudgetaryDepartment = reader.GetOrdinal("BudgetaryDepartment");
            if (!reader.IsDBNull(BudgetaryDepartment)) beJobSession.BudgetaryDepartment = reader.GetInt32(BudgetaryDepartment);

            int PremiumId = reader.GetOrdinal("PremiumId");
            if (!reader.IsDBNull(PremiumId)) beJobSession.PremiumId = reader.GetString(PremiumId);

            int OperationName = reader.GetOrdinal("OperationName");
            if (!reader.IsDBNull(OperationName)) beJobSession.OperationName = reader.GetString(OperationName);

            int JobName = reader.GetOrdinal("JobName");
            if (!reader.IsDBNull(JobName)) beJobSession.JobName = reader.GetString(JobName);
        }

        /// <summary>
        /// Scans the columns in order and stops at the first match. The == comparison is exact and
        /// case-sensitive, so a name that differs only in letter case counts as absent, and a
        /// reader with no columns returns false.
        /// </summary>
        public bool ColumnExists(System.Data.IDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i) == columnName)
                    return true;
            }
            return false;
        }

        #region OFFLINE


        /// <summary>
        /// Reloads the cached list from the table first, then reads the whole table again to count
        /// it; returns true only when the table has no rows.
        /// </summary>
        public bool IsTableEmpty()
        {
            SelectTableJobSession();
            if (connection.Table<beJobSession>().ToList().Count == 0)
            {

                return true;
            }


            return false;
        }

        /// <summary>
        /// Replaces the list with every row of the local table. The null check only matters when
        /// the read fails: a null list then becomes empty, while an existing list keeps its old
        /// entries.
        /// </summary>
        public List<beJobSession> SelectTableJobSession()
        {
            try
            {
                if (m_AllJobSession == null)
                {
                    m_AllJobSession = new List<beJobSession>();
                }
                m_AllJobSession = connection.Table<beJobSession>().ToList();
            }
            catch (Exception e)
            {
                ExLog.HandleException(e, sp);
            }
            return m_AllJobSession;
        }

        /// <summary>
        /// Appends every table row to the list without clearing it, so each call adds the rows
        /// again; for example, a 3-row table read twice into an empty list gives 6 entries.
        /// </summary>
        public List<beJobSession> SelectTableAddJobSession()
        {
            try
            {
                if (m_AllJobSession == null)
                {
                    m_AllJobSession = new List<beJobSession>();
                }
                m_AllJobSession.AddRange(connection.Table<beJobSession>().ToList());

            }
            catch (Exception e)
            {
                ExLog.HandleException(e, sp);
            }
            return m_AllJobSession;
        }
        /// <summary>
        /// Inserts a new row and leaves the list alone, so SaveJobSession adds the entity itself.
        /// On failure the result is whatever HandleException returns.
        /// </summary>
        public bool InsertTableJobSession(beJobSession jobSession)
        {
            try
            {
                connection.Insert(jobSession);
                return true;
            }
            catch(Exception e)
            {
                return ExLog.HandleException(e, sp);
            }
        }

        /// <summary>
        /// Writes the row, then replaces the active cached entry that has the same JobSess_Id with
        /// the incoming object, so later lookups see the new object. With no active match, Find
        /// gives null and the incoming object is simply added.
        /// </summary>
        public bool UpdateTableJobSession(beJobSession jobSession)
        {
            try
            {
                beJobSession be = m_AllJobSession.Find(beL => (beL.JobSess_Id == jobSession.JobSess_Id) & (beL.IsActive == true));
                m_AllJobSession.Remove(be);
                connection.Update(jobSession);
                m_AllJobSession.Add(jobSession);
                return true;
            }
            catch(Exception e)
            {
                return ExLog.HandleException(e, sp);
            }
            
        }

        /// <summary>
        /// Deletes the row from the local table; the cached list still holds the object until it is
        /// reloaded.
        /// </summary>
        public bool DeleteTableJobSession(beJobSession jobSession)
        {
            try
            {
                connection.Delete(jobSession);
                return true;
            }
            catch(Exception e)
            {
                return ExLog.HandleException(e, sp);
            }
        }

        /// <summary>
        /// Looks up an active session by its local JobSess_Id in the list, loading the list on
        /// first use; a missing or inactive id yields a new empty entity, never null.
        /// </summary>
        public beJobSession SelectOneTablebeJobSessionById(long JobSess_Id)
        {
            if (m_AllJobSession == null)
            {
                // Passes true, so the cache is loaded from the local table at this point.
                m_AllJobSession = SelectAll(true);
            }

            beJobSession jobSess = m_AllJobSession.Find(beL => (beL.JobSess_Id == JobSess_Id) & (beL.IsActive == true));
            if (jobSess == null)
            {
                jobSess = new beJobSession();
            }

            return jobSess;
        }

        /// <summary>
        /// Returns the active sessions of a local attendance id from the list, loading the list
        /// first if it is null; FindAll gives an empty list, not null, when nothing matches.
        /// </summary>
        public List<beJobSession> SelectOneTablebeJobSessionByAttSess(long AttSess_Id)
        {
            if (m_AllJobSession == null)
            {
                m_AllJobSession = SelectAll(true);
            }
            List<beJobSession> jobSess = m_AllJobSession.FindAll(beL => ((beL.AttSess_Id == AttSess_Id) & (beL.IsActive == true)));
            if (jobSess == null)
            {
                jobSess = new List<beJobSession>();
            }
            return jobSess;
        }
        //SEARCHES in m_AllJobSession from the local DB. 
        public beJobSession FindOneJobSessionByIdLocalDB(long JobSessId)
        {
            // Same lookup as SelectOneTablebeJobSessionById, written with && where that method
            // uses &; both give the same result here.
            if (m_AllJobSession == null) { m_AllJobSession = SelectAll(true); }
            beJobSession jobSession = m_AllJobSession.Find(be => be.JobSess_Id == JobSessId && be.IsActive == true);
            if (jobSession == null)
            {
                jobSession = new beJobSession();
            }
            return jobSession;
        }

        /// <summary>
        /// Queries the local table directly rather than the list, returning every row with that id
        /// whatever its Changed or IsActive value.
        /// </summary>
        public List<beJobSession> SelectNotExportedByElretixId(long attSessIdElretix)
        {

            // Filters on AttSess_IdElretix, the remote attendance session id.
            var productList = connection.Table<beJobSession>().Where(x => x.AttSess_IdElretix == attSessIdElretix).ToList();
            return productList;
        }
        /// <summary>
        /// Keyed on the local attendance id; like the method above, it neither reads nor updates
        /// the list.
        /// </summary>
        public List<beJobSession> SelectNotExportedById(long attSessId)
        {

            // Filters on AttSess_Id, the local attendance session id.
            var productList = connection.Table<beJobSession>().Where(x => x.AttSess_Id == attSessId).ToList();
            return productList;
        }



        #endregion


        #region Sort


        /// <summary>
        /// Sorts by Start in ascending order into a new list, leaving the input as it was; OrderBy
        /// is stable, so equal Start values keep their input order.
        /// </summary>
        public List<beJobSession> SortByClockOut(List<beJobSession> list)
        {
            return list.OrderBy(o => o.Start).ToList();
        }

        /// <summary>
        /// Sorts by Stop in descending order into a new list, and FindLastJobSess takes its first
        /// element as the latest stop; equal Stop values keep their input order.
        /// </summary>
        public List<beJobSession> SortByClockOutDesc(List<beJobSession> list)
        {
            return list.OrderByDescending(o => o.Stop).ToList();
        }

        #endregion



        /// <summary>
        /// Rewrites each changed local row so it ends stored with Changed false. Example: a row
        /// with JobSess_IdElretix 0 and JobSess_Id 5 goes to SaveJobSession, which updates row 5
        /// with Changed true, and the update at the end of the loop then stores it again with
        /// Changed false.
        /// </summary>
        public void Export()
        {
            try
            {
                // Reloads the list before the loop because SaveJobSession, UpdateJobSession and
                // UpdateTableJobSession all call Find on it.
                InitializeListExport();
                // A second full read supplies the rows to walk. Because the loop runs over this
                // separate list, the entries the write calls add to or remove from the cached list
                // do not disturb the iteration.
                var itemsToExport = connection.Table<beJobSession>().ToList();

                foreach (beJobSession attSess in itemsToExport)
                {
                    if (attSess.Changed == true)
                    {
                        // SaveJobSession and UpdateJobSession set the flag to true before they write
                        // the row, so it is cleared and written again after them.
                        attSess.Changed = false;
                        // A remote id of zero or less takes the SaveJobSession path. Both paths
                        // make the same local write, which is chosen by JobSess_Id, not by this
                        // remote id.
                        if (attSess.JobSess_IdElretix <= 0)
                        {
                            SaveJobSession(attSess);
                        }
                        else
                        {
                            UpdateJobSession(attSess);
                        }
                        attSess.Changed = false;
                        UpdateTableJobSession(attSess);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception that reaches this catch stops the loop, so rows not yet reached
                // keep Changed true until the next Export.
                ExLog.HandleException(e, sp);
            }
        }
        /// <summary>
        /// Replaces the list with the whole local table and returns it; unlike
        /// SelectTableJobSession it has no try, so a read error propagates to the caller, which in
        /// Export is the catch block there.
        /// </summary>
        public List<beJobSession> InitializeListExport()
        {
            m_AllJobSession = connection.Table<beJobSession>().ToList();
            return m_AllJobSession;
        }

    }

    
}
