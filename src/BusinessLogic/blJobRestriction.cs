/*
 * Reads and writes rows of the server table JobRestriction, each linking a job id to an employee
 * id with a lock flag, using parameterized SQL text commands. Each method opens its own connection
 * from DB, keeps it in the shared con field (GetJobRestriction uses a local one instead), and
 * closes it after the command. SelectAll and AddJobRestriction let exceptions reach the caller.
 * The update and the single-row lookup log exceptions through blExceptionLog under the name held
 * in sp.
 */
using GalroTo.BusinessEntities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace GalroTo.BusinessLogic
{
    public class blJobRestriction
    {
        #region Member Variables

        const string offlineDbPath = "elretixlocal.db";
        DB db = new DB();
        blExceptionLog ExLog = new blExceptionLog(); 

        /// <summary>
        /// Holds the connection of the running call; SelectAll, AddJobRestriction and
        /// UpdateJobRestriction each overwrite it.
        /// </summary>
        private SqlConnection con;
        string sp = string.Empty;

        #endregion Member Variables

        #region SELECT

        /// <summary>
        /// Returns every row of the table with no filter; a null Employee_Id or IsLocked makes the
        /// reader throw, and nothing here catches it.
        /// </summary>
        public List<beJobRestriction> SelectAll()
        {
            List<beJobRestriction> list = new List<beJobRestriction>();

            // Reads Employee_Id, the column the insert and update statements write.
            string m_query = "SELECT Job_Id, Employee_Id, IsLocked FROM JobRestriction ";

            using (con = db.GetConnection())
            {
                db.OpenConnection(con);

                using (SqlCommand dataCommand = new SqlCommand(m_query, con))
                {
                    using (SqlDataReader reader = dataCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var beLT = new beJobRestriction();
                            // Job_Id is read as a 32-bit integer, Employee_Id as a string and
                            // IsLocked as a bit; a column of another type makes the reader throw.
                            beLT.job_Id = (int)reader.GetInt32(0);
                            beLT.employee_Id = reader.GetString(1);
                            beLT.isLocked = reader.GetBoolean(2);

                            list.Add(beLT);
                        }
                        db.CloseConnection(con);
                    }
                }
            }
            return list;
        }

        #endregion SELECT

        #region INSERT

        /// <summary>
        /// Inserts one row with no check for an existing one, so any uniqueness rule depends on the
        /// table itself.
        /// </summary>
        public void AddJobRestriction(beJobRestriction jobRestriction)
        {
            string m_query = @"INSERT INTO JobRestriction (Job_Id, Employee_Id, IsLocked) VALUES(@job_Id, @employee_Id, @isLocked)";

            using (con = db.GetConnection())
            {
                db.OpenConnection(con);

                using (SqlCommand dataCommand = new SqlCommand(m_query, con))
                {
                    dataCommand.Parameters.Add("@job_Id", System.Data.SqlDbType.NVarChar, 100).Value = jobRestriction.job_Id;
                    dataCommand.Parameters.Add("@employee_Id", System.Data.SqlDbType.NVarChar, 100).Value = jobRestriction.employee_Id;
                    dataCommand.Parameters.Add("@isLocked", System.Data.SqlDbType.Bit).Value = jobRestriction.isLocked;

                    dataCommand.CommandType = System.Data.CommandType.Text;

                    dataCommand.ExecuteNonQuery();
                }
                db.CloseConnection(con);
            }
        }

        #endregion INSERT

        #region UPDATE
        /// <summary>
        /// Matches rows by job_Id and writes the same job_Id back, so only Employee_Id and IsLocked
        /// change, and every row with that Job_Id gets the same new values.
        /// </summary>
        public void UpdateJobRestriction(beJobRestriction jobRestriction)
        {

            string m_query = @"UPDATE JobRestriction set Job_Id = @job_Id, Employee_Id = @employee_Id, IsLocked = @isLocked WHERE Job_Id = @id";

            sp = "UpdateJobRestriction";
            try
            {
                using (con = db.GetConnection())
                {
                    db.OpenConnection(con);

                    using (SqlCommand dataCommand = new SqlCommand(m_query, con))
                    {
                        dataCommand.Parameters.Add("@job_Id", System.Data.SqlDbType.NVarChar, 100).Value = jobRestriction.job_Id;
                        dataCommand.Parameters.Add("@employee_Id", System.Data.SqlDbType.NVarChar, 100).Value = jobRestriction.employee_Id;
                        dataCommand.Parameters.Add("@IsLocked", System.Data.SqlDbType.Bit).Value = jobRestriction.isLocked;

                        dataCommand.Parameters.Add("@id", System.Data.SqlDbType.NVarChar, 100).Value = jobRestriction.job_Id;

                        dataCommand.CommandType = System.Data.CommandType.Text;

                        dataCommand.ExecuteNonQuery();
                    }

                    db.CloseConnection(con);

                }

            }
            catch (Exception ex)
            {
                this.ExLog.HandleException(ex, sp);
                db.CloseConnection(con);
            }

        }
        #endregion UPDATE

        #region SELECT
        /// <summary>
        /// Filters by job_Id only; employee_Id, isLocked, isActive and galroTo are not used.
        /// Returns the first matching row, or a new beJobRestriction when nothing matches or the
        /// query fails.
        /// </summary>
        public beJobRestriction GetJobRestriction(string job_Id, string employee_Id, bool isLocked, bool isActive, bool galroTo)
        {
            var list = new List<beJobRestriction>();

            // Also requires the table's isActive column to be 1.
            string m_query = @"SELECT Job_Id, Employee_Id, IsLocked FROM JobRestriction WHERE Job_Id = @id AND isActive=1";

            sp = "GetJobRestriction";
            SqlConnection sqlCon = null;

            try
            {
                using (sqlCon = db.GetConnection())
                {
                    db.OpenConnection(sqlCon);

                    using (SqlCommand dataCommand = new SqlCommand(m_query, sqlCon))
                    {
                        dataCommand.Parameters.Add("@id", System.Data.SqlDbType.NVarChar, 100).Value = job_Id;

                        dataCommand.CommandType = System.Data.CommandType.Text;

                        using (SqlDataReader reader = dataCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var beLT = new beJobRestriction();
                                beLT.job_Id = (int)reader.GetInt32(0);
                                beLT.employee_Id = reader.GetString(1);
                                beLT.isLocked = reader.GetBoolean(2);

                                list.Add(beLT);
                            }
                            db.CloseConnection(sqlCon);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                this.ExLog.HandleException(ex, sp);
                db.CloseConnection(sqlCon);
            }
            if (list.Count > 0)
                return list[0];
            else
                return new beJobRestriction();
        } 
        #endregion SELECT
    }
}
