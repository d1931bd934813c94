/*
 * Loads the employee's work operations from a SQL Server database or an HTTP JSON service and
 * mirrors them into a local SQLite table, using m_AllOperation as a shared in-memory cache.
 * SelectAll queries the server when there is internet and otherwise reads SQLite through
 * SelectTableOperation, which replaces the cache with the whole table. Lookups such as
 * FindOneOperationByOperId reload that cache from SQLite before searching, so they also drop
 * anything that was only added in memory. The by-job loaders insert each operation whose server id
 * is not yet in SQLite, so a later offline call can still find it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using GalroTo.BusinessEntities;
using Newtonsoft.Json;
using System.Net.Http;
using GalroTo.Models;
using System.Net.Http.Headers;
using GalroTo.Helpers;
using System.IO;
using GalroTo.SystemFramework;
using Plugin.Connectivity;
using System.Data.SqlClient;

namespace GalroTo.BusinessLogic
{
    public class blOperation
    {
        /// <summary>
        /// sp names the running method or stored procedure and is handed to the exception log. Each
        /// method overwrites it on entry, so all calls on one instance share the one value.
        /// </summary>
        private string sp = string.Empty;
        private DB db = new DB();
        private blExceptionLog ExLog = new blExceptionLog();
        Connectivity connectivity = new Connectivity();
        /// <summary>
        /// The cache shared by every method below. It is null until the first load; after that it
        /// is either replaced whole by a SQLite read or appended to by the lookups.
        /// </summary>
        private List<beOperation> m_AllOperation;
        /// <summary>
        /// Opens the local SQLite file under DB.Folder, named after the elretix enum value. It is
        /// opened when the instance is built and is never closed in this class.
        /// </summary>
        private SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        SqlConnection con;
        /// <summary>
        /// Base address of the operation web service, built once per instance from the protocol,
        /// host and port in the settings.
        /// </summary>
        string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/Operation.svc/";
        /// <summary>
        /// Forces a refresh through SelectAll and wraps the resulting list in an observable
        /// collection. Null is returned only when that step throws.
        /// </summary>
        public async Task<ObservableCollection<beOperation>> GetOperationsAsync(bool syncItems = false)
        {
            sp = "GetOperationsAsync";
            try
            {
                var items = new ObservableCollection<beOperation>(SelectAll(true));
                return items;
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return null;
        }

        public List<beOperation> SelectAll(bool refresh)
        {
            // The server is queried only when the cache is empty or a refresh is requested, and
            // only if the device has internet; otherwise the cache is rebuilt from SQLite.
            // Example: SelectAll(false) with a loaded cache fails the first test, takes the else
            // branch and rereads the local table.
            if ((m_AllOperation == null || refresh) && connectivity.DoIHaveInternet())
            {
                // The cache is reset before the query runs; a failed query reloads it from the
                // local table.
                m_AllOperation = new List<beOperation>();
                // This local sp hides the field, so the exception log receives the procedure name.
                var sp = "procEmployeeAssignmentOperation_GetAllByEmp_Id";
                try
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);
                        using (SqlCommand cmd = new SqlCommand(sp, con) { CommandType = System.Data.CommandType.StoredProcedure })
                        {
                            // Only operations of the W job type for the configured employee are
                            // requested.
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobType", g_enm_Jobtype.W.ToString()));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@empId", Settings.Emp_Id));
                            using (SqlDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    beOperation operation = new beOperation();
                                    setObjectValues(operation, reader);
                                    m_AllOperation.Add(operation);
                                }
                                db.CloseConnection(con);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExLog.HandleException(ex, sp);
                    SelectTableOperation();
                }
            }
            else
            {
                SelectTableOperation();
            }
            // Rows loaded from the server stay in memory only; this method writes nothing to
            // SQLite.
            return m_AllOperation;
        }


        public async Task<List<beOperation>> GetBeOperationWebServiceAsync()
        {
            sp = "GetBeOperationWebServiceAsync";
            List<beOperation> ListBeOperation = new List<beOperation>();
            try
            {
                // A new HttpClient is built for each call. A response larger than 256000 bytes
                // fails and lands in the catch, which returns an empty list.
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The path segments are the W job type, the employee id and the closed-operations
                // flag.
                var feed = await client.GetStringAsync(url + "GetOperations/" + g_enm_Jobtype.W.ToString() + "/" + Settings.Emp_Id + "/" + Settings.WorkOnClosedOperations.ToString());
                if (feed == null)
                {
                    ListBeOperation = new List<beOperation>();
                    return ListBeOperation;
                }
                // The deserialized list is returned as is, with nothing stored in SQLite or the
                // cache.
                ListBeOperation = JsonConvert.DeserializeObject<List<beOperation>>(feed);
            }
            catch (Exception ex)
            {
                ListBeOperation = new List<beOperation>();
                ExLog.HandleException(ex, sp);
            }
            return ListBeOperation;
        }

        /// <summary>
        /// Touches no database or network: it returns the current cache and creates an empty list
        /// only when there is none.
        /// </summary>
        public List<beOperation> SelectAllMemory(bool refresh)
        {
            if (m_AllOperation == null)
            {
                m_AllOperation = new List<beOperation>();
            }
            return m_AllOperation;
        }

        /// <summary>
        /// Queries the server by operation id and returns the first row. With no row, or after an
        /// error, it returns a default beOperation, so callers test for a negative Oper_IdElretix.
        /// </summary>
        public beOperation GetOperationById(string idOperation, string description, string idJob, string idLocation, bool isDirect, bool isActive)
        {
            List<beOperation> listJob = new List<beOperation>();
            sp = "procOperation_GetByOper_Id";
            SqlConnection cnn = null;
            try
            {
                using (cnn = db.GetConnection())
                {
                    db.OpenConnection(cnn);
                    using (SqlCommand cmd = new SqlCommand(sp, cnn) { CommandType = System.Data.CommandType.StoredProcedure })
                    {
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@oper_Id", idOperation));
                        using (SqlDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                beOperation beo = new beOperation();
                                setObjectValues(beo, rdr);
                                listJob.Add(beo);
                            }
                            db.CloseConnection(cnn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            if (listJob.Count > 0)
            {
                return listJob[0];
            }
            else
            {
                return new beOperation { };
            }
        }

        /// <summary>
        /// Reads the job's operations from the server, tags each one with the scanned flag and
        /// stores any that SQLite lacks.
        /// </summary>
        public List<beOperation> GetOperationByJobId(long Job_Id, bool includeInactive, bool scanned)
        {
            List<beOperation> listOperations = new List<beOperation>();
            sp = "procOperationMobileApp_GetByJob_Id";
            SqlConnection cnn = null;
            try
            {
                using (cnn = db.GetConnection())
                {
                    db.OpenConnection(cnn);
                    using (SqlCommand cmd = new SqlCommand(sp, cnn) { CommandType = System.Data.CommandType.StoredProcedure })
                    {
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@job_Id", Job_Id));
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@includeInactive", includeInactive));
                        using (SqlDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                beOperation beo = new beOperation();
                                setObjectValues(beo, rdr);
                                // The flag is set before the insert below, so SQLite stores it
                                // with the row.
                                beo.liveScanned = scanned;
                                // A row is stored locally and added to the cache only when its
                                // server id is not already in SQLite. The default beOperation from
                                // the lookup has a negative Oper_IdElretix, which is what marks it
                                // as absent.
                                if (FindOneOperationByOperId(beo.Oper_IdElretix, false).Oper_IdElretix < 0)
                                {
                                    InsertTablebeOperation(beo);
                                    // FindOneOperationByOperId has just reloaded m_AllOperation
                                    // from SQLite, so this adds to that reloaded list. The method
                                    // returns only the operations for this job.
                                    m_AllOperation.Add(beo);
                                }
                                // Every row is returned, whether it was newly stored or already
                                // present.
                                listOperations.Add(beo);
                            }
                            db.CloseConnection(cnn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After an error, the rows read up to that point are still returned.
                ExLog.HandleException(ex, sp);
            }
            return listOperations;
        }

        /// <summary>
        /// Fetches the job's operations as JSON. On any failure it returns an empty list, but
        /// inserts already made in the loop stay in SQLite.
        /// </summary>
        public async Task<List<beOperation>> GetOperationByJobId_FromWebService(long job_Id, bool includeInactive , bool scanned)
        {
            sp = "GetOperationByJobId_FromWebService";
            List<beOperation> ListBeOperation = new List<beOperation>();
            try
            {
                var client = new HttpClient { MaxResponseContentBufferSize = 256000 };
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The path segments are job id, employee id and the closed-operations flag.
                var feed = await client.GetStringAsync(url + "GetOperationsByJobId/" + job_Id.ToString() + "/" + Settings.Emp_Id + "/" + Settings.WorkOnClosedOperations.ToString());
                if (feed == null)
                {
                    ListBeOperation = new List<beOperation>();
                    return ListBeOperation;
                }
                ListBeOperation = JsonConvert.DeserializeObject<List<beOperation>>(feed);
                // As in GetOperationByJobId, each operation not yet stored locally is inserted.
                foreach (beOperation beo in ListBeOperation)
                {
                    beo.liveScanned = scanned;
                    // Each check rereads the SQLite table, so an operation inserted earlier in
                    // this loop is seen by later checks. Example: if the feed holds id 7 twice,
                    // only the first copy is inserted.
                    if (FindOneOperationByOperId(beo.Oper_IdElretix, false).Oper_IdElretix < 0)
                        InsertTablebeOperation(beo);
                }
            }
            catch (Exception ex)
            {
                ListBeOperation = new List<beOperation>();
                ExLog.HandleException(ex, sp);
            }
            return ListBeOperation;
        }

        /// <summary>
        /// Reads every matching row and keeps the last one. If no row comes back, the default
        /// beOperation built above is returned.
        /// </summary>
        public beOperation GetOperationByOperId(long oper_Id, bool isActive)
        {
            beOperation beO = new beOperation();
            sp = "procOperation_GetByOper_Id";
            SqlConnection cnn = null;
            try
            {
                using (cnn = db.GetConnection())
                {
                    db.OpenConnection(cnn);
                    using (SqlCommand cmd = new SqlCommand(sp, cnn) { CommandType = System.Data.CommandType.StoredProcedure })
                    {
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@oper_Id", oper_Id));
                        using (SqlDataReader rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                beO = new beOperation();
                                setObjectValues(beO, rdr);
                            }
                            db.CloseConnection(cnn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return beO;
        }

        /// <summary>
        /// Searches the cache by server job id and fills the cache first if it was never loaded;
        /// that first load may query the server through SelectAll.
        /// </summary>
        public List<beOperation> FindOneOperationByJobId(long Job_Id, bool getIfNotFound)
        {
            if (m_AllOperation == null)
            {
                SelectAll(false);
            }
            List<beOperation> found = m_AllOperation.FindAll(delegate (beOperation beJ)
            {
                // idJob holds the server Job_Id that setObjectValues copies from the reader.
                return beJ.idJob == Job_Id;
            });
            // An unmatched job is fetched from the server when getIfNotFound is set.
            if (found.Count == 0)
            {
                if (getIfNotFound)
                {
                    try
                    {
                        // The server lookup stores new operations in SQLite as a side effect, and
                        // the results are then added to the cache as well.
                        found = GetOperationByJobId(Job_Id, Settings.WorkOnClosedOperations, false);
                        m_AllOperation.AddRange(found);
                    }
                    catch (Exception ex)
                    {
                        ExLog.HandleException(ex, sp);
                    }
                }
            }
            return found;
        }

        public beOperation FindOneOperationByOperId(long oper_Id, bool getIfNotFound)
        {
            beOperation found = new beOperation();

            // The search always runs on a fresh read of the SQLite table, which replaces the
            // cache, and not on the cache's current contents.
            found = SelectTableOperation().Find(delegate (beOperation beJ)
            {
                return beJ.Oper_IdElretix == oper_Id;
            });
            if (found == null)
            {
                if (getIfNotFound)
                {
                    try
                    {
                        // A server miss yields a default object rather than null, and the
                        // positive-id test below screens it out.
                        found = GetOperationByOperId(oper_Id, true);
                        // The fetched operation is inserted into SQLite and the cache only when
                        // the server had a matching row.
                        if (found.Oper_IdElretix > 0)
                        {
                            InsertTablebeOperation(found);
                            m_AllOperation.Add(found);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExLog.HandleException(ex, sp);
                    }
                }
                else
                {
                    // A miss without a fallback returns a default beOperation, so callers test for
                    // a negative Oper_IdElretix rather than for null.
                    return new beOperation { };
                }
            }
            return found;
        }

        public beOperation FindOneOperationByName_FromDB(string m_scannedOperation, bool includeInactive, long jobId)
        {
            beOperation beO = new beOperation();
            // Offline, no query runs and the default beOperation is returned.
            if (connectivity.DoIHaveInternet())
            {
                sp = "procOperationMobileApp_GetByName";
                try
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);
                        using (SqlCommand cmd = new SqlCommand(sp, con) { CommandType = System.Data.CommandType.StoredProcedure })
                        {
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@job_Id", jobId));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", m_scannedOperation));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@includeInactive", includeInactive));
                            using (SqlDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    // All rows are copied onto the same object, so with several
                                    // matches the last row's values win.
                                    setObjectValues(beO, rdr);
                                    m_AllOperation.Add(beO);
                                }
                                db.CloseConnection(con);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExLog.HandleException(ex, sp);
                }
            }
            return beO;
        }

        /// <summary>
        /// Copies server columns onto an operation and leaves the default in place for any null
        /// column. Server ids go to the Elretix-suffixed properties and Job_Id goes to idJob. If a
        /// column is missing, GetOrdinal throws, and the calling method's catch handles it.
        /// </summary>
        public void setObjectValues(beOperation operation, SqlDataReader reader)
        {
            int ordinal_Oper = reader.GetOrdinal("Oper_Id");
            if (!reader.IsDBNull(ordinal_Oper))
            {
                operation.Oper_IdElretix = reader.GetInt64(ordinal_Oper);
            }
            int ordinal_Description = reader.GetOrdinal("Description");
            if (!reader.IsDBNull(ordinal_Description))
            {
                operation.Description = reader.GetString(ordinal_Description);
            }
            int ordinal_Name = reader.GetOrdinal("Name");
            if (!reader.IsDBNull(ordinal_Name))
            {
                operation.Name = reader.GetString(ordinal_Name);
            }
            int ordinal_Loc_Id = reader.GetOrdinal("Loc_Id");
            if (!reader.IsDBNull(ordinal_Loc_Id))
            {
                // Loc_Id is read as a 32-bit integer, unlike the 64-bit ids around it.
                operation.Loc_IdElretix = reader.GetInt32(ordinal_Loc_Id);
            }
            int ordinal_Job_Id = reader.GetOrdinal("Job_Id");
            if (!reader.IsDBNull(ordinal_Job_Id))
            {
                operation.idJob = reader.GetInt64(ordinal_Job_Id);
            }
            int ordinal_IsActive = reader.GetOrdinal("IsActive");
            if (!reader.IsDBNull(ordinal_IsActive))
            {
                operation.isActive = reader.GetBoolean(ordinal_IsActive);
            }
            int ordinal_Site_Id = reader.GetOrdinal("Site_Id");
            if (!reader.IsDBNull(ordinal_Site_Id))
            {
                operation.Site_Id = reader.GetInt64(ordinal_Site_Id);
            }
        }

        /// <summary>
        /// Reloads the cache from SQLite and reports whether the table had no rows. The reload
        /// returns the cache list itself, so counting m_AllOperation gives the same answer.
        /// </summary>
        public bool IsTableEmpty()
        {
            var m_Option = SelectTableOperation();
            if (m_AllOperation.Count == 0)
            {
                return true;
            }
            return false;
        }

        public List<beOperation> SelectTableOperation()
        {
            try
            {
                if (m_AllOperation == null)
                {
                    m_AllOperation = new List<beOperation>();
                }
                // The list is replaced here, so the empty list made above survives only when the
                // table read throws.
                m_AllOperation = connection.Table<beOperation>().ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return m_AllOperation;
        }

        public List<beOperation> SelectTableOperation_Active()
        {
            try
            {
                if (m_AllOperation == null)
                {
                    m_AllOperation = new List<beOperation>();
                }
                m_AllOperation = connection.Table<beOperation>().ToList();
                // The filter narrows the shared cache itself. Until the next full reload, later
                // cache searches see only active operations that were not live scanned.
                m_AllOperation = m_AllOperation.Where(oper => oper.isActive && !oper.liveScanned).ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return m_AllOperation;
        }

        public bool InsertTablebeOperation(beOperation beOperation)
        {
            try
            {
                // SQLite assigns the auto-increment key during the insert; on failure, the result
                // of HandleException is returned instead of true.
                connection.Insert(beOperation);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool UpdateTablebeOperation(beOperation beOperation)
        {
            try
            {
                // Update and Delete find the row by its primary key, so the object must come from
                // SQLite or carry its stored key.
                connection.Update(beOperation);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool DeleteTablebeOperation(beOperation beOperation)
        {
            try
            {
                connection.Delete(beOperation);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool CleanTablebeOperation()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public beOperation SelectOneTablebeOperationAsync(int Oper_Id)
        {
            if (m_AllOperation == null)
            {
                // An unloaded cache is filled through SelectAll, which may query the server and
                // leave SQLite untouched.
                m_AllOperation = SelectAll(false);
            }
            beOperation m_beOper = m_AllOperation.Find(delegate (beOperation beU)
            {
                // Matches the local Oper_Id, not Oper_IdElretix, and only active rows. A miss
                // returns a default object.
                return ((beU.Oper_Id == Oper_Id) & (beU.isActive));
            });
            if (m_beOper == null)
            {
                m_beOper = new beOperation();

            }
            return m_beOper;
        }

        public beOperation FindOneOperationByName(string m_scannedOperation)
        {
            if (m_AllOperation == null)
            {
                m_AllOperation = SelectAll(false);
            }
            beOperation m_beOper = m_AllOperation.Find(delegate (beOperation beU)
            {
                // Names must match exactly, case included, and only active operations qualify. A
                // miss returns a default beOperation rather than null.
                return ((beU.Name == m_scannedOperation) & (beU.isActive));
            });
            if (m_beOper == null)
            {
                m_beOper = new beOperation();

            }
            return m_beOper;
        }
    }
}
