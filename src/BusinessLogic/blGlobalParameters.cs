/*
 * Supplies global parameter rows filtered by scope. SelectAll first reloads the shared cache from
 * the local SQLite file. When refresh is set and Connectivity reports internet, it replaces the
 * cache with active rows read from SQL Server through a parameterized query.
 * GetBeGlobalParametersWebServiceAsync fetches rows as JSON over HTTP and returns them without
 * touching the cache or SQLite. The remaining methods read and write the SQLite table, and the
 * by-id lookup reloads the cache from SQLite on every call.
 */
using GalroTo.BusinessEntities;
using GalroTo.Helpers;
using GalroTo.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace GalroTo.BusinessLogic
{
    public class blGlobalParameters
    {
        #region Fields

        /// <summary>
        /// Operation name passed to HandleException; SelectTableGlobalParameters does not set it,
        /// so its failures are logged under whatever name the previous call left.
        /// </summary>
        string sp = string.Empty;
        DB db = new DB();
        private blExceptionLog ExLog = new blExceptionLog();

        /// <summary>
        /// Shared cache that SelectTableGlobalParameters fills with local rows and SelectAll may
        /// fill with server rows, so whichever ran last decides its contents.
        /// </summary>
        List<beGlobalParameters> m_AllGlobalParameters;

        private const string offlineDbPath = "elretixlocal.db";

        private SqlConnection con;

        private bool isRunning;

        private Connectivity connectivity = new Connectivity();

        #endregion

        /// <summary>
        /// Built once when the instance is created, so later changes to Settings do not reach this
        /// instance.
        /// </summary>
        string url = Settings.HTTPProtocol + Settings.CompanyServiceIP + ":" + Settings.Port + "/Services/GlobalParameters.svc/";

        /// <summary>
        /// SelectTableGlobalParameters always leaves the cache non-null, so the server is queried
        /// only when refresh is true and internet is available; otherwise the local rows are
        /// returned.
        /// </summary>
        public List<beGlobalParameters> SelectAll(string scopes, bool refresh)
        {
            SelectTableGlobalParameters();

            if (m_AllGlobalParameters == null || refresh)
            {
                if (connectivity.DoIHaveInternet())
                {
                    sp = "SelectAll";
                    m_AllGlobalParameters = new List<beGlobalParameters>();

                    // Each comma-separated scope gets its own placeholder. Example: "'A', 'B'"
                    // gives @scope0 and @scope1, bound below to A and B after trimming spaces and
                    // single quotes. A null or empty string yields one placeholder bound to an
                    // empty scope.
                    string[] scopeList = (scopes ?? string.Empty).Split(',');
                    List<string> scopeParams = new List<string>();
                    for (int i = 0; i < scopeList.Length; i++)
                    {
                        scopeParams.Add("@scope" + i);
                    }

                    // Only generated placeholder names are joined into the SQL text; the scope
                    // values are sent as parameters.
                    string qs = "SELECT Global_Id, Scope, Name, Description, Text, InterfaceType, ListOrder, IsActive, ChangedBy, ChangedDate FROM GlobalParameters WHERE Scope IN (" + string.Join(", ", scopeParams) + ") AND IsActive = 1";

                    try
                    {
                        using (con = db.GetConnection())
                        {
                            db.OpenConnection(con);

                            using (SqlCommand com = new SqlCommand(qs, con))
                            {
                                com.CommandType = CommandType.Text;
                                for (int i = 0; i < scopeList.Length; i++)
                                {
                                    com.Parameters.Add(new SqlParameter("@scope" + i, scopeList[i].Trim().Trim('\'')));
                                }
                                using (SqlDataReader reader = com.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        beGlobalParameters beGlobalParameters = new beGlobalParameters();

                                        setObjectValues(beGlobalParameters, reader);

                                        m_AllGlobalParameters.Add(beGlobalParameters);
                                    }
                                    db.CloseConnection(con);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The cache was already replaced by a new list, so after a failure it
                        // holds only the rows read before the error, and that partial list is
                        // returned.
                        ExLog.HandleException(ex, sp);
                        Settings.Error = ex.Message;
                    }
                }
            }

            return m_AllGlobalParameters;
        }

        public async Task<List<beGlobalParameters>> GetBeGlobalParametersWebServiceAsync()
        {
            sp = "GetGlobalParametersWebServiceAsync";
            List<beGlobalParameters> lstBeGlobalParameters = new List<beGlobalParameters>();

            try
            {
                // A new HttpClient on each call; a response larger than 256000 bytes makes the
                // read throw, and the catch turns that into an empty list.
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var response = await client.GetStringAsync(url + "GetGlobalParameters/");

                if (response == null)
                {
                    lstBeGlobalParameters = new List<beGlobalParameters>();
                    return lstBeGlobalParameters;
                }

                // A JSON body of null makes DeserializeObject return null, and that null is
                // returned as is.
                lstBeGlobalParameters = JsonConvert.DeserializeObject<List<beGlobalParameters>>(response);
            }
            catch (Exception ex)
            {
                lstBeGlobalParameters = new List<beGlobalParameters>();
                ExLog.HandleException(ex, sp);
            }

            return lstBeGlobalParameters;
        }
        
        /// <summary>
        /// NULL columns leave the default values in place. The server Global_Id is stored in
        /// Global_IdElretix.
        /// </summary>
        public void setObjectValues(beGlobalParameters beGlobalParameters, SqlDataReader reader)
        {
            // Global_Id, ListOrder and ChangedBy are read as int and IsActive as bit; a column of
            // another SQL type makes the Get call throw.
            int Global_Id = reader.GetOrdinal("Global_Id");

            if (!reader.IsDBNull(Global_Id))
            {
                beGlobalParameters.Global_IdElretix = reader.GetInt32(Global_Id);
            }

            int Scope = reader.GetOrdinal("Scope");

            if (!reader.IsDBNull(Scope))
            {
                beGlobalParameters.Scope = reader.GetString(Scope);
            }

            int Name = reader.GetOrdinal("Name");

            if (!reader.IsDBNull(Name))
            {
                beGlobalParameters.Name = reader.GetString(Name);
            }

            int Description = reader.GetOrdinal("Description");

            if (!reader.IsDBNull(Description))
            {
                beGlobalParameters.Description = reader.GetString(Description);
            }

            int Text = reader.GetOrdinal("Text");

            if (!reader.IsDBNull(Text))
            {
                beGlobalParameters.Text = reader.GetString(Text);
            }

            int InterfaceType = reader.GetOrdinal("InterfaceType");

            if (!reader.IsDBNull(InterfaceType))
            {
                beGlobalParameters.InterfaceType = reader.GetString(InterfaceType);
            }

            int ListOrder = reader.GetOrdinal("ListOrder");

            if (!reader.IsDBNull(ListOrder))
            {
                beGlobalParameters.ListOrder = reader.GetInt32(ListOrder);
            }

            int IsActive = reader.GetOrdinal("IsActive");

            if (!reader.IsDBNull(IsActive))
            {
                beGlobalParameters.IsActive = reader.GetBoolean(IsActive);
            }

            int ChangedBy = reader.GetOrdinal("ChangedBy");

            if (!reader.IsDBNull(ChangedBy))
            {
                beGlobalParameters.ChangedBy = reader.GetInt32(ChangedBy);
            }

            int ChangedDate = reader.GetOrdinal("ChangedDate");

            if (!reader.IsDBNull(ChangedDate))
            {
                beGlobalParameters.ChangedDate = reader.GetDateTime(ChangedDate);
            }
        }

        #region Local Database

        /// <summary>
        /// The same SQLite file path that blBioHandPunchLog opens, with one connection per
        /// instance.
        /// </summary>
        private SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(System.IO.Path.Combine(GalroTo.BusinessEntities.DB.Folder, GalroTo.Models.g_enm_DatabaseName.elretix.ToString()), true);

        /// <summary>
        /// Replaces the cache with every local row, active or not, and returns the cache list
        /// itself. On failure the previous list, or a new empty one, is returned.
        /// </summary>
        public List<beGlobalParameters> SelectTableGlobalParameters()
        {
            try
            {
                if (m_AllGlobalParameters == null)
                {
                    m_AllGlobalParameters = new List<beGlobalParameters>();
                }

                m_AllGlobalParameters = connection.Table<beGlobalParameters>().ToList();
            }
            catch (Exception ex)
            {
                ExLog.HandleException(ex, sp);
            }

            return m_AllGlobalParameters;
        }

        /// <summary>
        /// True on success; on failure, whatever HandleException returns. Update and Delete follow
        /// the same rule.
        /// </summary>
        public bool InsertTableGlobalParameters(beGlobalParameters globalParameters)
        {
            try
            {
                sp = "InsertTableGlobalParameters";

                connection.Insert(globalParameters);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool UpdateTableGlobalParameters(beGlobalParameters globalParameters)
        {
            try
            {
                sp = "UpdateTableGlobalParameters";

                connection.Update(globalParameters);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        public bool DeleteTableGlobalParameters(beGlobalParameters globalParameters)
        {
            try
            {
                sp = "DeleteTableGlobalParameters";

                connection.Delete(globalParameters);

                return true;
            }
            catch (Exception ex)
            {
                return ExLog.HandleException(ex, sp);
            }
        }

        /// <summary>
        /// Reloads from SQLite on every call, which also overwrites any server rows SelectAll put
        /// in the cache. Returns the first active row with this server id, or a new blank object on
        /// a miss.
        /// </summary>
        public beGlobalParameters SelectOneTablebeGlobalParametersById(int global_IdElretix)
        {
            var beGlobalParameters = SelectTableGlobalParameters().Find(delegate (beGlobalParameters beG) { return beG.Global_IdElretix == global_IdElretix && beG.IsActive == true; });
            if (beGlobalParameters == null)
            {
                beGlobalParameters = new beGlobalParameters();
            }
            return beGlobalParameters;
        }

        #endregion
    }
}
