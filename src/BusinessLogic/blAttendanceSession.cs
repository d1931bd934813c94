/*
 * Keeps attendance sessions in a local SQLite table and mirrors them in an in-memory list that
 * several lookups filter. A normal load fills that list only with rows whose ClockIn falls in a
 * window around today, while InitializeListExport fills it with the whole table; lookups that read
 * the list load it first when it is null. Saves and updates write the table and keep the list in
 * step, and an update of an existing row reloads the list. Export walks rows marked Changed,
 * writes them back, passes their Elretix id to unexported job sessions through blJobSession, then
 * deletes them from the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalroTo.BusinessEntities;

using SQLite;
using System.IO;
using Newtonsoft.Json;
using GalroTo.Models;
using GalroTo.Helpers;

namespace GalroTo.BusinessLogic
{
    public class blAttendanceSession
    {
        /// <summary>
        /// Name of the current operation, passed to HandleException with any caught error; only
        /// SaveAttendance and UpdateAttendance set it, so the other methods log under whichever
        /// name was set last.
        /// </summary>
        string sp = string.Empty;
        /// <summary>
        /// Used only by Export, to find and relink the job sessions of each exported attendance
        /// session.
        /// </summary>
        blJobSession m_blJobSession = new blJobSession();
        blExceptionLog ExLog = new blExceptionLog();
        private SQLiteConnection connection;



        /// <summary>
        /// Cache of sessions, null until the first load; after SelectTableAttendanceSession it
        /// holds only rows inside the ClockIn window, after InitializeListExport every row of the
        /// table.
        /// </summary>
        List<beAttendanceSession> m_AllAttendanceSession;

        #region Constructor
        /// <summary>
        /// The true argument makes sqlite-net store DateTime values as ticks, which the ClockIn
        /// range query in SelectTableAttendanceSession then compares.
        /// </summary>
        public blAttendanceSession()
        {
            //create database
            connection = new SQLiteConnection(
                Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        }
        #endregion Costructor


        #region Elretix

        /// <summary>
        /// Runs synchronously despite its name; with syncItems false and no earlier load it returns
        /// null, as it also does if SelectAll throws.
        /// </summary>
        public List<beAttendanceSession> GetAttendanceSessionAsync(bool syncItems = false)
        {
            try
            {
                return SelectAll(syncItems);
            }
            catch (Exception ex) { }

            return null;
        }
        /// <summary>
        /// Get all attSess, reloading from the local table if refresh is set
        /// </summary>
        public List<beAttendanceSession> SelectAll(bool refresh)
        {
            // SelectTableAttendanceSession is async but contains no await, so it runs to
            // completion here before the cache is returned, and it catches its own errors.
            if (refresh)
            {
                SelectTableAttendanceSession();
            }

            return m_AllAttendanceSession;
        }

        /// <summary>
        /// Insert new attSess in local table
        /// </summary>
        public void SaveAttendance(beAttendanceSession attSess)
        {
            sp = "SaveAttendance";

            try
            {
                // Marks the row for the next Export, which handles only rows with Changed set.
                attSess.Changed = true;

                // The table is written before the cache; if the cache was never loaded, Add
                // throws, the error is logged and the row stays stored but absent from the list
                // until the next load.
                InsertTableAttendanceSession(attSess);

                m_AllAttendanceSession.Add(attSess);
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        public void UpdateAttendance(beAttendanceSession attSess)
        {
            sp = "UpdateAttendance";

            try
            {
                attSess.Changed = true;

                // Checks the database, not the cache, active or not; a session not in the table is
                // inserted as a new row instead.
                if (connection.Find<beAttendanceSession>(attSess.AttSess_Id) != null)
                {
                    // This also reloads the cache through SelectAll(true), so afterwards the list
                    // holds fresh objects limited to the date window.
                    UpdateTableAttendanceSession(attSess);
                }
                else
                {
                    // Removing first keeps the same object from appearing twice in the cache after
                    // the re-insert; a cache not loaded yet is read from the table later.
                    m_AllAttendanceSession?.Remove(attSess);

                    InsertTableAttendanceSession(attSess);

                    m_AllAttendanceSession?.Add(attSess);
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        internal List<beAttendanceSession> SelectAllConfirmedRecords(long Log_Id)
        {

            // SelectAll(true) stores and returns the same list, so this assignment only repeats
            // what the load already did.
            if (m_AllAttendanceSession == null)
            {
                m_AllAttendanceSession = SelectAll(true);
            }

            // Filters by the employee in Settings and the given Log_Id; unlike the by-date queries
            // below it does not require IsActive.
            var result = SelectAll(false).Where(x => x.Emp_Id == Settings.Emp_Id && x.Log_Id == Log_Id && x.IsConfirmed == true).ToList();

            return result;
        }

        internal List<beAttendanceSession> SelectAllConfirmedRecordsByDate(DateTime date)
        {

            if (m_AllAttendanceSession == null)
            {
                m_AllAttendanceSession = SelectAll(true);
            }

            // BaseDate must equal date exactly, time part included, so a date carrying a time of
            // day matches only rows stored with that same time.
            var result = SelectAll(false).Where(x => x.Emp_Id == Settings.Emp_Id && x.BaseDate == date && x.IsActive && x.IsConfirmed == true).ToList();

            return result;
        }

        internal List<beAttendanceSession> SelectAllUnconfirmedRecordsByDate(DateTime date)
        {

            if (m_AllAttendanceSession == null)
            {
                m_AllAttendanceSession = SelectAll(true);
            }

            // Same rules as the confirmed query above, but keeps only rows with IsConfirmed false.
            var result = SelectAll(false).Where(x => x.Emp_Id == Settings.Emp_Id && x.BaseDate == date && x.IsActive && x.IsConfirmed == false ).ToList();

            return result;
        }

        
        public void DeleteEmployee(beEmployee emp)
        {
        }

        /// <summary>
        /// Returns the active session of that day with the latest ClockOut, or a new empty session
        /// when the day has none.
        /// </summary>
        internal beAttendanceSession FindLastAttSess(DateTime date)
        {
            beAttendanceSession result = new beAttendanceSession();

            List<beAttendanceSession> taskList = new List<beAttendanceSession>();

            // Sorting by ClockOut descending puts the latest first; sessions ending 12:00 and
            // 17:30 come out as 17:30, 12:00, so the 17:30 one is returned.
            taskList = SortByClockOutDesc(FindOneAttendanceSessionByDate(date,false));

            if (taskList.Count > 0)
            {
                return taskList.First();
            }

            return new beAttendanceSession();
        }

        /// <summary>
        /// Matches on ClockIn's calendar date, so date should carry no time part; only active
        /// sessions inside the cached window can be found, and no match gives an empty list, not
        /// null.
        /// </summary>
        public List<beAttendanceSession> FindOneAttendanceSessionByDate(DateTime date, bool getIfNotFound)
        {
            if(m_AllAttendanceSession == null)
            {
                SelectAll(true);
            }

            List < beAttendanceSession > att = m_AllAttendanceSession.FindAll(beA => beA.ClockIn.Date == date && beA.IsActive);

            return att;
        }

        /// <summary>
        /// Same as FindOneAttendanceSessionByDate but keeps only unconfirmed sessions.
        /// </summary>
        public List<beAttendanceSession> FindAllAttendanceSessionByDateUnconfirmed(DateTime date, bool getIfNotFound)
        {
            
            if (m_AllAttendanceSession == null)
            {
                SelectAll(true);
            }

            List<beAttendanceSession> att = m_AllAttendanceSession.FindAll(beA => beA.ClockIn.Date == date && beA.IsActive && beA.IsConfirmed == false);

            return att;
        }

        #endregion Elretix

        #region LOCAL DATABASE

        /// <summary>
        /// Is table empty
        /// </summary>
        public bool IsTableEmpty()
        {
            // Reads every row into memory just to count them; the cache is not touched.
            if (connection.Table<beAttendanceSession>().ToList().Count == 0)
            {
                return true;
            }

            return false;
        }

        public async Task SelectTableAttendanceSession()
        {
            try
            {
                //
                // SELECT * FROM AttendanceSession WHERE (ClockIn >= dateStart)  AND  (ClockIn <= dateEnd);
                //
                var dateStart =  DateTime.Now.AddDays(-Settings.ShowDataDaysBack).Date;
                // Adding ShowDataDaysNext + 1 days and taking .Date gives the midnight after the
                // last day shown; with ShowDataDaysBack 7 and ShowDataDaysNext 0 the window runs
                // from midnight seven days ago to the coming midnight, both ends included.
                var dateEnd = DateTime.Now.AddDays(Settings.ShowDataDaysNext + 1).Date;

                if (m_AllAttendanceSession == null)
                    m_AllAttendanceSession = new List<beAttendanceSession>();

                // Replaces the cache with a new list, so callers still holding the old list keep
                // the old objects.
                m_AllAttendanceSession = connection.Table<beAttendanceSession>().Where(x => (x.ClockIn >= dateStart) && (x.ClockIn <= dateEnd)).ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Appends every table row, ignoring the date window, to whatever the cache already holds
        /// without clearing it, so rows already cached are added again as separate objects.
        /// </summary>
        public void SelectTableAddAttendanceSession()
        {
            try
            {
                if (m_AllAttendanceSession == null)
                    m_AllAttendanceSession = new List<beAttendanceSession>();

                m_AllAttendanceSession.AddRange(connection.Table<beAttendanceSession>().ToList());
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Returns true on success; on failure the result is whatever HandleException returns.
        /// </summary>
        public bool InsertTableAttendanceSession(beAttendanceSession attendanceSession)
        {
            try
            {
                connection.Insert(attendanceSession);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool UpdateTableAttendanceSession(beAttendanceSession attendanceSession)
        {
            try
            {
                connection.Update(attendanceSession);
                // After the write the whole cache is reloaded within the date window, replacing
                // the cached objects.
                SelectAll(true);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }


        public bool DeleteTableAttendanceSession(beAttendanceSession attendanceSession)
        {
            try
            {
                // sqlite-net deletes by the object's primary key; the cache is left as it is, so a
                // cached copy stays in the list until the next reload.
                connection.Delete(attendanceSession);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public beAttendanceSession SelectOneTableAttendanceSession(long id)
        {
            try
            {
                // Leaves the cache as it is; an unknown id throws on index 0 and yields an empty
                // session.
                return connection.Table<beAttendanceSession>().Where(x => x.AttSess_Id == id).ToList()[0];
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return new beAttendanceSession();
            }
        }

        /// <summary>
        /// Searches the cache, loading the windowed rows first if needed; inactive sessions and
        /// those outside the window are not found and yield a new empty session instead of null.
        /// </summary>
        public beAttendanceSession FindOneAttendanceSessionById(
            int id)
        {

            if (m_AllAttendanceSession == null)
            {
                SelectAll(true);
            }

            beAttendanceSession attendanceSession = m_AllAttendanceSession.Find(beA => beA.AttSess_Id == id && beA.IsActive);


            if (attendanceSession == null) {
                attendanceSession = new beAttendanceSession();
            }
         
            return attendanceSession;

        }

        /// <summary>
        /// Same lookup as FindOneAttendanceSessionById but on the Elretix id.
        /// </summary>
        public beAttendanceSession FindOneAttendanceSessionByElretixId(long id)
        {
            if (m_AllAttendanceSession == null)
            {
                SelectAll(true);
            }

            beAttendanceSession attendanceSession = 
                m_AllAttendanceSession.Find(beA => beA.AttSess_IdElretix == id && beA.IsActive);


            if (attendanceSession == null)
            {
                attendanceSession = new beAttendanceSession();
            }

            return attendanceSession;

        }

        public beAttendanceSession FindOneAttendanceSessionByIdLocalDB(long id)
        {
            if (m_AllAttendanceSession == null)
            {
                SelectAll(false);
            }

            // Reads the whole table rather than the cache, so sessions outside the date window are
            // found too; the id filter runs in memory after every row is loaded.
            beAttendanceSession attendanceSession = 
                    connection.Table<beAttendanceSession>().ToList().Find(beA => beA.AttSess_Id == id && beA.IsActive);

            if (attendanceSession == null)
            {
                attendanceSession = new beAttendanceSession();
            }

            return attendanceSession;

        }
        #endregion local device Table


        public void Export()
        {
            try
            {
               // Loads every row into the cache so the UpdateAttendance calls below work on a
               // loaded list; the first update of an existing row narrows it back to the date
               // window.
               InitializeListExport();

                // Iterates a snapshot built by ToList, so deleting rows inside the loop does not
                // disturb it; rows without Changed stay in the table.
                foreach (beAttendanceSession attSess in connection.Table<beAttendanceSession>().ToList())
                {
                    if (attSess.Changed)
                    {
                        // Changed is cleared before saving, but UpdateAttendance sets it back to
                        // true before writing.
                        attSess.Changed = false;

                        var taskList = new List<beJobSession>();

                        // A negative Elretix id marks a session not yet known by that id, so its
                        // task sessions are looked up by local id. The row is already stored, so
                        // it is updated, not inserted again.
                        if (attSess.AttSess_IdElretix < 0)
                        {
                            UpdateAttendance(attSess);

                            taskList = m_blJobSession.SelectNotExportedById(attSess.AttSess_Id);
                        }
                        else
                        {
                            UpdateAttendance(attSess);

                            taskList = m_blJobSession.SelectNotExportedByElretixId(attSess.AttSess_IdElretix);
                        }

                        foreach (beJobSession item in taskList)
                        {
                            // Only task sessions linked to this local session get its Elretix id
                            // copied over.
                            if (item.AttSess_Id == attSess.AttSess_Id)
                            {
                                item.AttSess_IdElretix = attSess.AttSess_IdElretix;

                                m_blJobSession.UpdateTableJobSession(item);
                            }
                        }

                        // The job sessions are updated before this delete, so each keeps the
                        // Elretix id after its attendance row leaves the table.
                        DeleteTableAttendanceSession(attSess);
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
        }


        /// <summary>
        /// Replaces the cache with every row of the table, ignoring the date window, and returns
        /// that same list.
        /// </summary>
        public List<beAttendanceSession> InitializeListExport()
        {
            m_AllAttendanceSession = connection.Table<beAttendanceSession>().ToList();
            return m_AllAttendanceSession;
        }

        /// <summary>
        /// order by clock in time
        /// </summary>
        public List<beAttendanceSession> SortByClockOut(List<beAttendanceSession> list)
        {
            // Orders ascending by ClockIn, not ClockOut; OrderBy is stable, so equal ClockIn
            // values keep their input order, and a new list is returned with the input unchanged.
            var tmplist = list.OrderBy(o => o.ClockIn).ToList();


            return tmplist;
        }

        public List<beAttendanceSession> SortByClockOutDesc(List<beAttendanceSession> list)
        {
            // Orders by ClockOut, latest first, into a new list; the input list is left unchanged.
            var tmplist = list.OrderByDescending(o => o.ClockOut).ToList();


            return tmplist;
        }
    }

}
