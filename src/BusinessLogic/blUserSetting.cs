/*
 * Keeps user settings in a table of the local SQLite database and mirrors them in an in-memory
 * list. SelectAll and SelectTableUserSetting replace that list with every row of the table, while
 * SelectOneTablebeUserSetting looks a setting up by scope in the list and loads it first only if
 * it is still null. SaveTablebeUserSetting picks insert or update by the sign of the id; the write
 * methods change only the table, so the list shows their effect after the next reload.
 */
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace GalroTo.BusinessLogic
{
    class blUserSetting
    {
        /// <summary>
        /// Name of the current operation for error logging; Update and Delete do not set it, so
        /// their errors are logged under the name of the last other operation run.
        /// </summary>
        string sp = string.Empty;
        DB db = new DB();

        blExceptionLog ExLog = new blExceptionLog();
        Connectivity connectivity = new Connectivity();
        private SQLiteConnection connection;

        /// <summary>
        /// Every setting row, null until the first load and replaced as a whole on each load.
        /// </summary>
        List<beUserSetting> m_AllUserSetting;


        #region Constructor
        /// <summary>
        /// Opens the same database file as blAttendanceSession; the true argument makes sqlite-net
        /// store DateTime values as ticks.
        /// </summary>
        public blUserSetting()
        {

            //create database
            connection = new SQLiteConnection(
                Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        }
        #endregion Costructor



        #region LOCAL DATABASE

        /// <summary>
        /// Is table empty
        /// </summary>
        public bool IsTableEmptyAsync()
        {
            // Reloads the cache from the table on every call, so the answer reflects current rows
            // rather than an earlier snapshot.
            SelectTableUserSetting();

            if (m_AllUserSetting.Count == 0)
            {
                return true;
            }

            return false;
        }

        public List<beUserSetting> SelectAll()
        {
            try
            {
                sp = "SelectAll()";

                // Always rereads the table, so each call replaces the cached list.
                SelectTableUserSetting();

                return m_AllUserSetting;
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return new List<beUserSetting>();
            }
        }
        /// <summary>
        /// Get table from device
        /// </summary>
        public List<beUserSetting> SelectTableUserSetting()
        {
            try
            {
                sp = "SelectTableUserSetting()";

                // On the first call this leaves an empty list in place if the table read below
                // throws, so an empty list is returned; later failures return the previous
                // contents.
                if (m_AllUserSetting == null)
                    m_AllUserSetting = new List<beUserSetting>();

                m_AllUserSetting = connection.Table<beUserSetting>().ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }

            return m_AllUserSetting;
        }
        /// <summary>
        /// Inserts or updates in local device table 
        /// </summary>
        public bool SaveTablebeUserSetting(beUserSetting beUserSetting)
        {
            try
            {
                sp = "SaveTablebeUserSetting()";
                bool saved;

                // A negative id marks a row not yet stored; zero and positive ids go to Update,
                // which matches on primary key. The result is the insert's or update's own.
                if (beUserSetting.UserSetting_Id < 0)
                {
                    saved = InsertTablebeUserSetting(beUserSetting);
                }
                else
                {
                    saved = UpdateTablebeUserSetting(beUserSetting);
                }

                return saved;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }
        /// <summary>
        /// Insert table in local device
        /// </summary>
        /// <param name="beUserSetting"></param>
        /// <returns></returns>
        public bool InsertTablebeUserSetting(beUserSetting beUserSetting)
        {
            try
            {
                sp = "InsertTablebeUserSetting()";

                connection.Insert(beUserSetting);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }
        /// <summary>
        /// Update table in local device
        /// </summary>
        /// <param name="beUserSetting"></param>
        /// <returns></returns>
        public bool UpdateTablebeUserSetting(beUserSetting beUserSetting)
        {
            try
            {
                // Only the table changes here; SelectOneTablebeUserSetting keeps reading the
                // cached list until SelectAll or SelectTableUserSetting reloads it.
                connection.Update(beUserSetting);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool DeleteTablebeUserSetting(beUserSetting beUserSetting)
        {
            try
            {
                // Deletes by the object's primary key; a cached copy stays findable by
                // SelectOneTablebeUserSetting until the next reload.
                connection.Delete(beUserSetting);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }


        public beUserSetting SelectOneTablebeUserSetting(string scope)
        {
            try
            {
                sp = "SelectOneTablebeUserSetting()";

                // Loads only when nothing is cached, so rows saved since the last load are not
                // seen until the list is reloaded.
                if (m_AllUserSetting == null)
                {
                    m_AllUserSetting = SelectAll();
                }

                // Scope is compared with ordinal, case-sensitive equality; the first active match
                // in list order wins and inactive rows are skipped.
                beUserSetting beUS = m_AllUserSetting.Find(beU => beU.Scope == scope && beU.IsActive);

                // A missing scope yields a new empty setting, not null, so callers check its
                // fields instead of testing for null.
                if (beUS == null)
                    beUS = new beUserSetting();

                return beUS;
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
                return new beUserSetting();
            }
        }

        #endregion local device Table
    }

}
