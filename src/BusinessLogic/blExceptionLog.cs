/*
 * Keeps a log of caught exceptions in a local SQLite table of beExceptionLog rows. HandleException
 * builds a row from the exception message and the caller's operation name and passes it to
 * InsertTableExceptionLog. That insert reports its own failure only to debug output, so a failed
 * log write cannot loop back into HandleException. The select, update and emptiness check read or
 * write the same table through one connection opened when the object is created.
 */
using GalroTo.BusinessEntities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GalroTo.BusinessLogic
{
    public class blExceptionLog
    {

        /// <summary>
        /// Opened at construction on a file under DB.Folder named after the database enum value;
        /// with sqlite-net the true argument stores DateTime values as ticks.
        /// </summary>
        SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(Path.Combine(DB.Folder, Models.g_enm_DatabaseName.elretix.ToString()), true);
        /// <summary>
        /// Holds the name of the last operation started; each method sets it before its work so a
        /// caught exception is logged under that name.
        /// </summary>
        string sp = string.Empty;
        private List<beExceptionLog> m_AllExceptionLog;
        #region  SQLite Methods   

        public bool IsTableEmpty()
        {
            // Loads every row only to count them; true when the table holds none.
            var result = connection.Table<beExceptionLog>().ToList();
            if (result.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public List<beExceptionLog> SelectTableExceptionLog()
        {
            try
            {
                sp = "SelectTableExceptionLog";
                //Create new list if needed
                if (m_AllExceptionLog == null)
                    m_AllExceptionLog = new List<beExceptionLog>();
                m_AllExceptionLog = connection.Table<beExceptionLog>().ToList();
            }
            catch (Exception ex)
            {
                HandleException(ex, sp);
                return new List<beExceptionLog>();
            }
            return m_AllExceptionLog;
        }

        /// <summary>
        /// A failing insert is written to the debug output, not to the table that just failed.
        /// </summary>
        public bool InsertTableExceptionLog(beExceptionLog exceptionLog)
        {
            try
            {
                sp = "InsertTableExceptionLog";
                connection.Insert(exceptionLog);
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(sp + ": " + ex.Message);
                return false;
            }

        }

        public bool UpdateTableExceptionLog(beExceptionLog exceptionLog)
        {
            try
            {
                sp = "UpdateTableExceptionLog";
                connection.Update(exceptionLog);
                return true;
            }
            catch (Exception ex)
            {
                HandleException(ex, sp);
                return false;
            }

        }
        #endregion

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
            // Returns false whether or not the row was stored, so a caller can return it directly
            // as its own failed result.
            return false;
        }
    }
}
