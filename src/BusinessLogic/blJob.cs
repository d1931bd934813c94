/*
 * Loads the employee's jobs of type g_enm_Jobtype.W from three places: the server database through
 * stored procedures, the Job web service as JSON, or a local SQLite table that serves as the
 * offline copy. SelectAll fills the shared m_AllJob list from the server when online and the list
 * is empty or a refresh is asked for; otherwise it reloads the list from the local table, which
 * SelectTableJob also overwrites. Lookups by name go to the server or the web service, and a job
 * found there whose id is not yet in the local table is inserted, so later offline lookups by id
 * or name can find it. Errors in the queries and requests are caught and logged through
 * blExceptionLog under a procedure or method name rather than thrown.
 */
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using Newtonsoft.Json;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GalroTo.BusinessLogic
{
    public class blJob
    {
        #region Member Variables

        const string offlineDbPath = "elretixlocal.db";
        /// <summary>
        /// Name of the running procedure or method, set at the start of most calls and passed to
        /// the exception log; it is shared by all methods of the instance, so it holds whichever
        /// call set it last.
        /// </summary>
        string sp = string.Empty;

        DB db = new DB();
        blExceptionLog ExLog = new blExceptionLog();
        Connectivity connectivity = new Connectivity();
        /// <summary>
        /// Server connection shared by SelectAll and FindOneJobByName_FromDB; each call replaces it
        /// in its using block, and the catch blocks close it again.
        /// </summary>
        private System.Data.SqlClient.SqlConnection con;
        /// <summary>
        /// Opened once per instance on the local elretix database file under DB.Folder; every table
        /// method of this class shares this connection.
        /// </summary>
        private SQLiteConnection connection = new SQLiteConnection(System.IO.Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()), true);
        /// <summary>
        /// Base address of the Job web service; endpoint names and path segments are appended to it
        /// directly.
        /// </summary>
        private string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/Job.svc/";

        #endregion Member Variables
        /// <summary>
        /// In-memory job list shared by the select methods: SelectAll and SelectTableJob replace
        /// it, FindOneJobByName_FromDB appends to it, and it stays null until one of them runs.
        /// </summary>
        List<beJob> m_AllJob;
        /// <summary>
        /// Wraps SelectAll in an observable collection; syncItems is passed on as SelectAll's
        /// refresh flag, and null is returned if the wrapping throws.
        /// </summary>
        public async Task<System.Collections.ObjectModel.ObservableCollection<beJob>> GetJobsAsync(bool syncItems = false)
        {
            try
            {
                return new System.Collections.ObjectModel.ObservableCollection<beJob>(SelectAll(syncItems));
            }
            catch (Exception ex)
            {
                this.ExLog.HandleException(ex, this.sp);
            }
            return null;
        }

        #region SELECT
        public List<beJob> SelectAll(bool refresh)
        {
            // The server is queried only when online and the list is empty or refresh is true; in
            // every other case, including every offline call, the list is replaced with the local
            // table. Example: online, refresh false and a filled list reloads from SQLite rather
            // than keeping the list in memory.
            if ((this.m_AllJob == null || refresh) && connectivity.DoIHaveInternet())
            {
                // Replaced before the query, so a failure part way through leaves only the rows
                // read so far.
                m_AllJob = new List<beJob>();

                sp = "procEmployeeAssignment_GetAllByEmp_Id";

                try
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (System.Data.SqlClient.SqlCommand dataCommand = new System.Data.SqlClient.SqlCommand(sp, con))
                        {
                            dataCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobType", g_enm_Jobtype.W.ToString()));
                            dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@empId", Settings.Emp_Id));

                            using (System.Data.SqlClient.SqlDataReader reader = dataCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    beJob be = new beJob();
                                    setObjectValues(be, reader);
                                    m_AllJob.Add(be);
                                }
                                db.CloseConnection(con);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // On failure the partial list stays in m_AllJob; the local table is not read
                    // as a fallback.
                    this.ExLog.HandleException(ex, this.sp);
                    db.CloseConnection(con);
                }
            }
            else
            {
                SelectTableJob();
            }
            return m_AllJob;
        }

        /// <summary>
        /// Calls GetJobs/{job type}/{employee}/{work on closed jobs} and deserializes the JSON
        /// array; neither the local table nor m_AllJob is touched. Any failure, including a
        /// response larger than the 256000-byte buffer limit, gives an empty list.
        /// </summary>
        public async Task<List<beJob>> GetBeJobWebServiceAsync()
        {
            sp = "GetBeJobWebServiceAsync";
            List<beJob> JobList = new List<beJob>();

            try
            {
                System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient() { MaxResponseContentBufferSize = 256000 };
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                string Json = await httpClient.GetStringAsync(url + "GetJobs/" + g_enm_Jobtype.W.ToString() + "/" + Settings.Emp_Id + "/" + Settings.WorkOnClosedJobs);

                if (Json == null)
                {
                    JobList = new List<beJob>();
                    return JobList;
                }

                // A body that is the JSON literal null makes this null, and that null is returned
                // as is.
                JobList = JsonConvert.DeserializeObject<List<beJob>>(Json);
            }
            catch (Exception ex)
            {
                JobList = new List<beJob>();
                this.ExLog.HandleException(ex, this.sp);
            }
            return JobList;
        }

        /// <summary>
        /// Returns the list without any query, creating an empty one if nothing was loaded yet;
        /// refresh is not read.
        /// </summary>
        public List<beJob> SelectAllMemory(bool refresh)
        {
            if (this.m_AllJob == null) 
                m_AllJob = new List<beJob>();

            return m_AllJob;
        }

        /// <summary>
        /// Only the first row is used; the procedure gets the job type and idJob, while the
        /// description, isDirect, isActive and galroTo arguments are not passed. With no rows or an
        /// error, a new beJob is returned rather than null.
        /// </summary>
        public beJob GetJob(string idJob, string description, bool isDirect, bool isActive, bool galroTo)
        {
            var list = new List<beJob>();
            var job = new beJob();
            string m_query = "procJob_GetByJob_Id";
            System.Data.SqlClient.SqlConnection sqlCon = null;

            try
            {
                using (sqlCon = db.GetConnection())
                {
                    db.OpenConnection(sqlCon);

                    using (System.Data.SqlClient.SqlCommand dataCommand = new System.Data.SqlClient.SqlCommand(m_query, sqlCon))
                    {
                        dataCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobType", g_enm_Jobtype.W.ToString()));
                        dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@job_Id", idJob));

                        using (System.Data.SqlClient.SqlDataReader reader = dataCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                beJob be = new beJob();
                                setObjectValues(be, reader);
                                list.Add(be);
                            }
                            db.CloseConnection(sqlCon);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                this.ExLog.HandleException(ex, m_query);
                db.CloseConnection(sqlCon);
            }
            if (list.Count > 0)
            {
                job = list[0];
                return job;
            }
            else
                return new beJob();
        }

        /// <summary>
        /// Copies one reader row into job. Each column is looked up by name, so the procedure's
        /// result must contain every column named here or GetOrdinal throws; a null column leaves
        /// that beJob property at its default.
        /// </summary>
        public void setObjectValues(beJob job, System.Data.SqlClient.SqlDataReader reader)
        {
            System.Int32 colIdx = reader.GetOrdinal("Job_Id");
            if (!reader.IsDBNull(colIdx))
                job.Job_Id = reader.GetInt64(colIdx);

            // Job_Id is read a second time to fill Job_IdElretix, so both ids hold the same server
            // value.
            colIdx = reader.GetOrdinal("Job_Id");
            if (!reader.IsDBNull(colIdx))
                job.Job_IdElretix = reader.GetInt64(colIdx);

            colIdx = reader.GetOrdinal("Description");
            if (!reader.IsDBNull(colIdx))
                job.Description = reader.GetString(colIdx);

            colIdx = reader.GetOrdinal("Name");
            if (!reader.IsDBNull(colIdx))
                job.Name = reader.GetString(colIdx);

            colIdx = reader.GetOrdinal("IsDirect");
            if (!reader.IsDBNull(colIdx))
                job.isDirect = reader.GetBoolean(colIdx);

            colIdx = reader.GetOrdinal("IsActive");
            if (!reader.IsDBNull(colIdx))
                job.isActive = reader.GetBoolean(colIdx);

            colIdx = reader.GetOrdinal("Site_Id");
            if (!reader.IsDBNull(colIdx))
                job.Site_Id = reader.GetInt64(colIdx);
        }

        /// <summary>
        /// Runs synchronously; it reloads the local table into m_AllJob as a side effect and
        /// returns true when the table has no rows.
        /// </summary>
        public bool IsTableEmptyAsync()
        {
            SelectTableJob();
            if (m_AllJob.Count == 0)
                return true;
            else return false;
        }

        public List<beJob> SelectTableJob()
        {
            try
            {
                sp = "SelectTableJob";
                if (m_AllJob == null)
                    m_AllJob = new List<beJob>();

                // Replaces the list with every row of the local beJob table; if the read throws,
                // the previous list, or the empty one just created, is returned.
                m_AllJob = connection.Table<beJob>().ToList();
            }
            catch (Exception ex)
            {
                this.ExLog.HandleException(ex, sp);
            }
            
            return m_AllJob;
        }

        /// <summary>
        /// Adds one row through the shared SQLite connection; on failure, the value HandleException
        /// returns becomes the result.
        /// </summary>
        public bool InsertTablebeJob(beJob beJob)
        {
            try
            {
                sp = "InsertTableJob";
                connection.Insert(beJob);
                return true;
            }
            catch (Exception ex)
            {
                return this.ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Same pattern as InsertTablebeJob; SQLite finds the row to replace by the beJob's primary
        /// key.
        /// </summary>
        public bool UpdateTablebeJob(beJob beJob)
        {
            try
            {
                sp = "UpdateTableJob";
                connection.Update(beJob);

                return true;
            }
            catch (Exception ex)
            {
                return this.ExLog.HandleException(ex, sp);
            }

        }

        /// <summary>
        /// Same pattern as InsertTablebeJob; SQLite finds the row to remove by the beJob's primary
        /// key.
        /// </summary>
        public bool DeleteTablebeJob(beJob beJob)
        {
            try
            {
                sp = "DeleteTableJob";
                connection.Delete(beJob);
                return true;
            }
            catch (Exception ex)
            {
                return this.ExLog.HandleException(ex, sp);
            }
        }

        public bool CleanTablebeJob()
        {
            try
            {
                sp = "CleanTableJob";
                return true;
            }
            catch (Exception ex)
            {
                return this.ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Reloads the whole local table on every call. Inactive jobs are not matched. A miss
        /// returns a new beJob, which FindOneJobByName_FromDB treats as absent when its
        /// Job_IdElretix is below zero.
        /// </summary>
        public beJob SelectOneTablebeJobById(long Job_Id)
        {
            // Example: with local rows for id 5 (active) and id 7 (inactive), asking for 7 returns
            // a new beJob.
            var be = SelectTableJob().Find(beL => (beL.Job_IdElretix == Job_Id && beL.isActive == true));

            if (be == null)
                be = new beJob();

            return be;
        }

        //Scanned Job Name
        internal beJob FindOneJobByName(string m_scannedJob)
        {
            // The name match is exact and case-sensitive; like the id lookup, it reloads the local
            // table and skips inactive jobs.
            var be = SelectTableJob().Find(beL => ((beL.Name == m_scannedJob) && beL.isActive == true));

            if (be == null)
                be = new beJob();

            return be;
        }

        /// <summary>
        /// Works only online; offline it returns a new beJob without looking at the local table.
        /// When the procedure returns several rows, the last one is returned, and each row not yet
        /// stored locally is added to m_AllJob and inserted into SQLite.
        /// </summary>
        public beJob FindOneJobByName_FromDB(string m_scannedJob, bool includeInactive)
        {
            var be = new beJob();

            if (connectivity.DoIHaveInternet())
            {
                sp = "procJobMobileApp_GetByName";

                try
                {

                   using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);

                        using (System.Data.SqlClient.SqlCommand dataCommand = new System.Data.SqlClient.SqlCommand(sp, con))
                        {
                            dataCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", m_scannedJob));
                            dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobType", g_enm_Jobtype.W.ToString()));
                            dataCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@includeInactive", includeInactive));

                            using (System.Data.SqlClient.SqlDataReader reader = dataCommand.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    be = new beJob();
                                    setObjectValues(be, reader);

                                    // SelectOneTablebeJobById reloads the local table into
                                    // m_AllJob before the Add below, so the new job is appended to
                                    // the freshly loaded list, and the next row's check already
                                    // sees this insert.
                                    if (SelectOneTablebeJobById(be.Job_IdElretix).Job_IdElretix < 0)
                                    {
                                        m_AllJob.Add(be);
                                        InsertTablebeJob(be);
                                    }
                                }
                                db.CloseConnection(con);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Rows inserted locally before the failure stay inserted, and the last beJob
                    // read is returned.
                    this.ExLog.HandleException(ex, sp);
                    db.CloseConnection(con);
                }
            }
            return be;
        }

        /// <summary>
        /// The URL takes the workOnClosedJobs argument. jobName goes into the path unescaped, so a scanned name containing '/' or '?' changes
        /// the request.
        /// </summary>
        public async Task<beJob> FindOneJobByName_FromWebService(string jobName, bool workOnClosedJobs, bool scanned)
        {
            sp = "FindOneJobByName_FromWebService";
            beJob bj = new beJob();

            try
            {
                    System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient() { MaxResponseContentBufferSize = 256000 };
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    // The two bool arguments appear in the path as True or False.
                    string Json = await httpClient.GetStringAsync(url+ "GetOneJobByName/" + jobName + "/" + g_enm_Jobtype.W.ToString() + "/" + workOnClosedJobs + "/" + scanned);

                    if (Json == null)
                    {
                        return bj;
                    }

                    bj = JsonConvert.DeserializeObject<beJob>(Json);
                    // As in FindOneJobByName_FromDB, a job not yet stored locally is inserted.
                    if (bj.Job_IdElretix > 0 && SelectOneTablebeJobById(bj.Job_IdElretix).Job_IdElretix < 0)
                        InsertTablebeJob(bj);
                }
            catch (Exception ex)
            {
                // Any failure, including a JSON body that does not fit beJob, gives a new beJob.
                bj = new beJob();
                this.ExLog.HandleException(ex, this.sp);
            }

            return bj;

        }
        #endregion SELECT
    }
}
