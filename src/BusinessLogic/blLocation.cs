/*
 * Loads location records for the current employee from one of three sources: a SQL Server stored
 * procedure when connectivity reports internet, a JSON web service over HTTP, or a local SQLite
 * table. All of them feed one cached list, m_AllLocation, which SelectAll, SelectTableLocation and
 * SelectTableLocation_Active each replace wholesale, so whichever ran last decides what
 * SelectOneTablebeLocation and later lookups see. Id lookups try the local table first, then the
 * server, and store server hits locally. Failures go to ExLog.HandleException with the name held
 * in sp, a shared field that only some methods set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using Newtonsoft.Json;

namespace GalroTo.BusinessLogic
{
    public class blLocation
    {
        /// <summary>
        /// Name of the current operation, passed to the exception handler; methods that do not set
        /// it report whatever the last caller left here.
        /// </summary>
        private string sp = string.Empty;
        DB db = new DB();
        /// <summary>
        /// Shared cache of locations; it starts null and is replaced, not merged, by each reload.
        /// </summary>
        List<beLocation> m_AllLocation;
        blExceptionLog ExLog = new blExceptionLog();
        Connectivity connectivity = new Connectivity();

        //SQLite connection
        private SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(System.IO.Path.Combine(DB.Folder, g_enm_DatabaseName.elretix.ToString()));

        //url of web service to call 
        private string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/Location.svc/";

        /// <summary>
        /// Wraps SelectAll(true) without any await, so the query runs on the caller's thread. If
        /// the cache is still null when SelectAll returns, the ObservableCollection constructor
        /// throws, and the catch turns that into a null result.
        /// </summary>
        public async Task<ObservableCollection<beLocation>> GetLocationsAsync(bool syncItems = false)
        {
            sp = "GetLocationsAsync";
            try
            {
                return new ObservableCollection<beLocation>(SelectAll(true));
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return null;
        }

        /// <summary>
        /// A single connection field reused by every using block in the class.
        /// </summary>
        private System.Data.SqlClient.SqlConnection con;
        /// <summary>
        /// With refresh set or an empty cache, and internet available, the cache is rebuilt from
        /// the stored procedure for job type W and Settings.Emp_Id. Otherwise the local table is
        /// reloaded, unless live barcode scanning is on; in that case the cache is returned
        /// untouched and may still be null.
        /// </summary>
        public List<beLocation> SelectAll(bool refresh)
        {
            if ((m_AllLocation == null || refresh) && connectivity.DoIHaveInternet())
            {
                // The list is replaced before the query runs, so a failure partway through leaves
                // only the rows read so far.
                m_AllLocation = new List<beLocation>();
                sp = "procEmployeeAssignmentLocation_GetAllByEmp_Id";
                try
                {
                    using (con = db.GetConnection())
                    {
                        db.OpenConnection(con);
                        using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sp, con))
                        {
                            cmd.CommandType = System.Data.CommandType.StoredProcedure;
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@jobType", g_enm_Jobtype.W.ToString()));
                            cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@empId", Settings.Emp_Id));
                            using (System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    beLocation beL = new beLocation();
                                    setObjectValues(beL, dr);
                                    m_AllLocation.Add(beL);
                                }
                                // Closes the connection before the using blocks dispose it,
                                // matching the close in the catch.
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
            else if (!Settings.LiveBarcodeScanning)
            {
                SelectTableLocation();
            }
            return m_AllLocation;
        }



        /// <summary>
        /// Reads the whole SQLite table, keeps rows that are active and whose liveScanned is not
        /// true, and stores that filtered list as the cache. Later cache-based lookups therefore
        /// see only those rows.
        /// </summary>
        public List<beLocation> SelectTableLocation_Active()
        {
            try
            {
                if (m_AllLocation == null)
                {
                    m_AllLocation = new List<beLocation>();
                }

                // If this read throws, the cache keeps its previous contents, or the empty list
                // created above.
                m_AllLocation = connection.Table<beLocation>().ToList();
                m_AllLocation = m_AllLocation.Where(oper => oper.isActive == true && oper.liveScanned != true).ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }

            return m_AllLocation;
        }

        /// <summary>
        /// Requests url + "GetLocations/W/" + Emp_Id + "/" + WorkOnClosedOperations; for example,
        /// Emp_Id 12 gives ".../GetLocations/W/12/..." followed by that setting. The result is
        /// returned without touching the cache, and any failure yields an empty list.
        /// </summary>
        public async Task<List<beLocation>> GetBeLocationWebServiceAsync()
        {
            sp = "GetBeLocationWebServiceAsync";
            List<beLocation> beLocations = new List<beLocation>();
            try
            {
                HttpClient webClient = new HttpClient();
                // A response over 256000 bytes makes GetStringAsync throw, which the catch below
                // turns into an empty list.
                webClient.MaxResponseContentBufferSize = 256000;
                webClient.DefaultRequestHeaders.Accept.Clear();
                webClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = (await webClient.GetStringAsync(url + "GetLocations/" + g_enm_Jobtype.W + "/" + Settings.Emp_Id + "/" + Settings.WorkOnClosedOperations));
                if (response == null)
                {
                    beLocations = new List<beLocation>();
                    return beLocations;
                }
                // Newtonsoft returns null for a body that is the JSON literal null, so this method
                // can return null.
                beLocations = JsonConvert.DeserializeObject<List<beLocation>>(response);
            }
            catch (Exception ex)
            {
                beLocations = new List<beLocation>();
                ExLog.HandleException(ex, sp);
            }

            return beLocations;
        }
        /// <summary>
        /// Returns the cache without any read; refresh has no effect. A null cache becomes an empty
        /// list so callers never get null.
        /// </summary>
        public List<beLocation> SelectAllMemory(bool refresh)
        {
            sp = "SelectAllMemory";

            if (m_AllLocation == null)
            {
                m_AllLocation = new List<beLocation>();
            }

            return m_AllLocation;
        }

        /// <summary>
        /// Runs procLocation_GetByLoc_Id regardless of connectivity and returns the first row. When
        /// there are no rows or an error occurs, it returns a new empty beLocation, so callers test
        /// Loc_IdElretix &gt; 0 rather than null.
        /// </summary>
        public beLocation GetLocationById(long idLocation, bool isActive, bool galroTo)
        {
            List<beLocation> beLocations = new List<beLocation>();
            sp = "procLocation_GetByLoc_Id";
            try
            {
                using (con = db.GetConnection())
                {
                    db.OpenConnection(con);
                    using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sp, con))
                    {
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@loc_Id", idLocation));

                        using (System.Data.SqlClient.SqlDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                beLocation beLoc = new beLocation();
                                setObjectValues(beLoc, dr);
                                beLocations.Add(beLoc);
                            }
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
            if (beLocations.Count > 0)
            {
                return beLocations[0];
            }
            else
            {
                return new beLocation();
            }
        }

        /// <summary>
        /// Fetches url + "GetLocationsByLocId/" + loc_Id + "/" + scanned; for example, loc_Id 42
        /// with scanned true gives ".../GetLocationsByLocId/42/True". The first result is stored in
        /// SQLite if it is not there yet.
        /// </summary>
        public async Task<beLocation> GetLocationById_FromWebService(long loc_Id, bool scanned)
        {
            sp = "GetLocationById_FromWebService";
            List<beLocation> beLocations = new List<beLocation>();
            try
            {

                HttpClient webClient = new HttpClient();
                webClient.MaxResponseContentBufferSize = 256000;
                webClient.DefaultRequestHeaders.Accept.Clear();
                webClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = (await webClient.GetStringAsync(url + "GetLocationsByLocId/" + loc_Id + "/" + scanned));
                if (response == null)
                {
                    return new beLocation();
                }
                beLocations = JsonConvert.DeserializeObject<List<beLocation>>(response);
            }
            catch (Exception ex)
            {
                beLocations = new List<beLocation>();
                ExLog.HandleException(ex, sp);
            }
            if (beLocations.Count > 0)
            {
                // As in FindOneLocationByLocId, a location not yet stored locally is inserted.
                if (FindOneLocationByLocId(beLocations[0].Loc_IdElretix, false).Loc_IdElretix <= 0)
                    InsertTablebeLocation(beLocations[0]);
                return beLocations[0];
            }
            else
            {
                return new beLocation();
            }
        }

        /// <summary>
        /// The check reloads the full table into the cache, then matches on Loc_IdElretix. The
        /// result is never null: a miss gives an empty beLocation, or the server's row when
        /// getIfNotFound is set.
        /// </summary>
        public beLocation FindOneLocationByLocId(long Loc_Id, bool getIfNotFound)
        {
            //first from Local DB

            beLocation beLoc = SelectTableLocation().Find(beJ => beJ.Loc_IdElretix == Loc_Id);

            if (beLoc == null)
            {
                beLoc = new beLocation();

                if (getIfNotFound)
                {
                    try
                    {
                        //then from the server database
                        beLoc = GetLocationById(Loc_Id, true, true);

                        // A location the server does not give back is not stored.
                        if (beLoc.Loc_IdElretix > 0)
                        {
                            InsertTablebeLocation(beLoc);//insert into local

                            // Adds the server row to the cache directly, keeping it in step with
                            // the table without another read.
                            m_AllLocation.Add(beLoc);
                        }
                    }
                    catch (Exception ex)
                    {
                        ExLog.HandleException(ex, sp);
                    }
                }
            }

            return beLoc;
        }
        /// <summary>
        /// Requires the columns Loc_Id, Name and IsActive; GetOrdinal throws for a missing one. A
        /// NULL column leaves the property at its default.
        /// </summary>
        public void setObjectValues(beLocation location, System.Data.SqlClient.SqlDataReader reader)
        {
            //Loc_Id
            int sqlColIndex = reader.GetOrdinal("Loc_Id");
            if (!reader.IsDBNull(sqlColIndex))
                location.Loc_IdElretix = reader.GetInt32(sqlColIndex);

            //Name
            sqlColIndex = reader.GetOrdinal("Name");
            if (!reader.IsDBNull(sqlColIndex))
                location.Name = reader.GetString(sqlColIndex);

            //IsActive
            sqlColIndex = reader.GetOrdinal("IsActive");
            if (!reader.IsDBNull(sqlColIndex))
                location.isActive = reader.GetBoolean(sqlColIndex);
        }

        /// <summary>
        /// Despite its name this runs synchronously. It reloads the cache from SQLite and tests its
        /// count; if the read fails, the previous cache contents decide the answer.
        /// </summary>
        public bool IsTableEmptyAsync()
        {

            this.SelectTableLocation();
            if (m_AllLocation.Count == 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Loads every row, active or not, into the cache.
        /// </summary>
        public List<beLocation> SelectTableLocation()
        {
            try
            {
                if (m_AllLocation == null)
                {
                    m_AllLocation = new List<beLocation>();
                }

                m_AllLocation = connection.Table<beLocation>().ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }
            return m_AllLocation;
        }


        /// <summary>
        /// sp is not set here, so a failure is logged under the last operation's name, and the
        /// result is whatever HandleException returns.
        /// </summary>
        public bool InsertTablebeLocation(beLocation beLocation)
        {
            try
            {
                connection.Insert(beLocation);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// sqlite-net matches the row to update by the entity's primary key.
        /// </summary>
        public bool UpdateTablebeLocation(beLocation beLocation)
        {
            try
            {
                connection.Update(beLocation);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// sqlite-net deletes the row matching the entity's primary key.
        /// </summary>
        public bool DeleteTablebeLocation(beLocation beLocation)
        {
            try
            {
                connection.Delete(beLocation);
                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }
        public bool CleanTablebeLocation()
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

        /// <summary>
        /// The cache is loaded only when null. A non-null cache from an earlier call, even one
        /// filtered by SelectTableLocation_Active, is searched as is.
        /// </summary>
        public beLocation SelectOneTablebeLocation(int Loc_Id)
        {
            if (m_AllLocation == null)
            {
                // A null cache is filled through SelectAll, which may read the server or the local
                // table. If neither branch runs, the local table is read.
                m_AllLocation = SelectAll(false) ?? SelectTableLocation();
            }


            // This matches on Loc_Id, not Loc_IdElretix, and only active rows count. It never
            // returns null; a missing id gives a new empty beLocation.
            beLocation beL = m_AllLocation.Find(oper => oper.Loc_Id == Loc_Id && oper.isActive == true);
            if (beL == null)
            {
                beL = new beLocation();
            }
            return beL;
        }



    }
}
