/*
 * Manages the app's local SQLite file in the documents folder and opens or closes SQL Server
 * connections built from the CompanyServiceURL setting. CreateDatabase adds whichever known tables
 * are missing. When it creates beUserSetting, it also seeds a row holding the running assembly
 * version. VerifyVersion reads the VersionNumber setting back and calls UpgradeApp.RunUpgrade
 * repeatedly until the stored version equals the assembly version. It therefore depends on the
 * setting CreateDatabase seeds. The sp field names the current step and is passed to the exception
 * log when a step fails.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;

using Xamarin.Forms;
using SQLite;

using GalroTo.BusinessLogic;
using GalroTo.InplaceUpgrade;
using GalroTo.Models;
using GalroTo.Helpers;

namespace GalroTo.BusinessEntities
{
    public class DB 
    {
        #region Fields and Properties

        /// <summary>
        /// Receives exceptions from CreateDatabase and OpenConnection_New together with the step
        /// name held in sp.
        /// </summary>
        BusinessLogic.blExceptionLog ExLog = new BusinessLogic.blExceptionLog();
        /// <summary>
        /// Label of the step in progress, overwritten before each table is created so a logged
        /// failure names that table, e.g. "CreateDatabase - beJob".
        /// </summary>
        string sp = string.Empty;
        /// <summary>
        /// VerifyVersion's working values: the stored version, advanced by each upgrade step, and
        /// the running assembly's version.
        /// </summary>
        string oldVersionString = string.Empty;
        string newVersionString = string.Empty;

        /// <summary>
        /// The database file is this folder joined with the elretix enum name.
        /// </summary>
        static string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        static string backupPathAndroid = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        static string backupPathIOS = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        public static string Folder
        {
            get { return folder; }
        }

        #endregion

        #region methods

        //--------------------------------------------------------------------------------------------------------------
        public SqlConnection GetConnection()
        {
            // Returns a new, unopened connection; callers open it with OpenConnection or
            // OpenConnection_New and close it with CloseConnection.
            return new SqlConnection(Settings.CompanyServiceURL);
        }//GetConnection()
        //--------------------------------------------------------------------------------------------------------------
        public bool CreateDatabase()
        {
            // Declared outside the try so the catch can close it if it was created before the
            // failure.
            SQLiteConnection connection = null;
            try
            {
                sp = "CreateDatabase";
                connection = new SQLiteConnection(System.IO.Path.Combine(Folder, g_enm_DatabaseName.elretix.ToString()));

                // Each table below is created only when TableExists finds no table with that enum
                // name, so repeated starts keep existing tables and their rows. The enum name must
                // match the table name CreateTable gives the type, or the check never finds it.
                if (File.Exists(System.IO.Path.Combine(Folder, g_enm_DatabaseName.elretix.ToString())))
                {
                    if (!TableExists(connection, g_enm_TableName.beExceptionLog.ToString()))
                    {
                        sp = "CreateDatabase - beExceptionLog";
                        connection.CreateTable<beExceptionLog>();
                        connection.Commit();
                    }

                    if (!TableExists(connection, g_enm_TableName.beAttendanceSession.ToString()))
                    {
                        sp = "CreateDatabase - beAttendanceSession";
                        connection.CreateTable<beAttendanceSession>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beEmployee.ToString()))
                    {
                        sp = "CreateDatabase - beEmployee";
                        connection.CreateTable<beEmployee>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beGlobalParameters.ToString()))
                    {
                        sp = "CreateDatabase - beGlobalParameters";
                        connection.CreateTable<beGlobalParameters>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beJob.ToString()))
                    {
                        sp = "CreateDatabase - beJob";
                        connection.CreateTable<beJob>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beJobRestriction.ToString()))
                    {
                        sp = "CreateDatabase - beJobRestriction";
                        connection.CreateTable<beJobRestriction>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beJobSession.ToString()))
                    {
                        sp = "CreateDatabase - beJobSession";
                        connection.CreateTable<beJobSession>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beLocation.ToString()))
                    {
                        sp = "CreateDatabase - beLocation";
                        connection.CreateTable<beLocation>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beOperation.ToString()))
                    {
                        sp = "CreateDatabase - beOperation";
                        connection.CreateTable<beOperation>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beUserSetting.ToString()))
                    {
                        sp = "CreateDatabase - beUserSetting";
                        connection.CreateTable<beUserSetting>();
                        connection.Commit();
                        // The seed row is added only together with a newly created beUserSetting
                        // table. Its one ? parameter receives the running assembly version, so a
                        // new database starts at the current version and VerifyVersion has nothing
                        // to upgrade.
                        string sText = "INSERT INTO beUserSetting VALUES ('-1', '636854965812902460'," +
                            "'OBROTRA App Version', '-1', 'Text', '1', '1', 'VersionNumber', 'VersionNumber',  ?, '1')";
                        connection.CreateCommand(sText, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()).ExecuteScalar<string>();
                    }
                    if (!TableExists(connection, g_enm_TableName.beMobileAppAttendanceSession.ToString()))
                    {
                        sp = "CreateDatabase - beMobileAppAttendanceSession";
                        connection.CreateTable<beMobileAppAttendanceSession>();
                        connection.Commit();
                    }
                    if (!TableExists(connection, g_enm_TableName.beMobileAppJobSession.ToString()))
                    {
                        sp = "CreateDatabase - beMobileAppJobSession";
                        connection.CreateTable<beMobileAppJobSession>();
                        connection.Commit();
                    }
                }
                connection.Close();
                return true;
            }
            catch (Exception ex)
            {
                // The null-conditional covers a failure while constructing the connection, when
                // there is nothing to close.
                connection?.Close();
                // The exception handler's result becomes the method's result, with sp naming the
                // step that failed.
                return ExLog.HandleException(ex, sp);
            }
        }//CreateDatabase()
        //--------------------------------------------------------------------------------------------------------------
        public void OpenConnection(SqlConnection con)
        {
            // Only a Closed connection is opened; any other state is left as it is.
            if(con.State == System.Data.ConnectionState.Closed)
            {
                con.Open();
            }
        }//OpenConnection

        /// <summary>
        /// Keeps retrying Open until it succeeds or about 120 seconds pass, logging every failed
        /// attempt and pausing only 1 ms between tries. If time runs out it returns without an
        /// error and the connection stays closed, so callers must check State.
        /// </summary>
        public void OpenConnection_New(SqlConnection con)
        {
            if (con.State == System.Data.ConnectionState.Closed)
            {
                sp = "DB - OpenConnection()";
                bool keepGoing = true;
                bool ConnectionInterrupted = false;

                // if for 120 seconds it has been trying to open the connection(multiple times) then stop.
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                // Convert.ToInt16 rounds the elapsed seconds, so the loop stops once about 119.5
                // seconds have passed.
                while (keepGoing && Convert.ToInt16(stopwatch.Elapsed.TotalSeconds) < 120)
                {
                    try
                    {
                        con.Open();
                        keepGoing = false; //stop looping as soon as the connection has been made
                    }
                    catch (Exception ex)
                    {
                        ExLog.HandleException(ex, sp);

                        System.Threading.Thread.Sleep(1); //basically sleep for a millisecond.
                        ConnectionInterrupted = true;
                    }
                }
                stopwatch.Stop();
                string timeElapsed = stopwatch.Elapsed.ToString();
                Console.WriteLine("Time Elapsed: " + stopwatch.Elapsed);
            }
        }//OpenConnection

        //--------------------------------------------------------------------------------------------------------------
        public void CloseConnection(SqlConnection con)
        {
            // Only an Open connection is closed, so calling this twice, or on a never-opened
            // connection, does nothing.
            if(con.State == System.Data.ConnectionState.Open)
            {
                con.Close();
            }
        }//CloseConnection
        //--------------------------------------------------------------------------------------------------------------
        public void VerifyVersion()
        {
            // Reads the stored version and upgrades the local database one step at a time until it
            // matches the running assembly version.
            blUserSetting blUserSetting = new blUserSetting();
            UpgradeApp upgradeApp = new UpgradeApp();
            beUserSetting userSetting = blUserSetting.SelectOneTablebeUserSetting(g_enm_UserSettings.VersionNumber.ToString());
            oldVersionString = userSetting.Text;
            newVersionString = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            var connection = new SQLiteConnection(
                        System.IO.Path.Combine(Folder, g_enm_DatabaseName.elretix.ToString()));

            // Each RunUpgrade call returns the version it brought the database to. The loop ends
            // only when that string equals newVersionString exactly, so the chain of upgrade steps
            // must lead to the current version.
            while (oldVersionString != newVersionString)
            {
                oldVersionString = upgradeApp.RunUpgrade(connection, oldVersionString);
            }
            connection.Close();
        }
        //--------------------------------------------------------------------------------------------------------------

        public static bool TableExists(SQLiteConnection connection, string tableName) 
        {
            // Looks the name up in sqlite_master with a bound parameter; ExecuteScalar<string>
            // gives null when no row matches, which becomes false. The match is an exact string
            // comparison on the stored table name.
            var result = connection.CreateCommand("SELECT name FROM sqlite_master WHERE type='table' AND name=?", tableName)
                           .ExecuteScalar<string>();
            return result != null;
        }
        //--------------------------------------------------------------------------------------------------------------
        public static bool ColumnExists(SQLiteConnection connection, string tableName)
        {
            return true;
        }
        //-------------------------------------------------------------------------------------------------------------

        #endregion

    }//class          
}
