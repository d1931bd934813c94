/*
 * Upgrades a local SQLite database one version step per call. RunUpgrade reads the stored version
 * string, runs the step matching it, and returns the version the database should now carry. Each
 * step changes the schema or setting rows, rewrites the beUserSetting row whose Scope is
 * 'VersionNumber', and commits, or rolls back on any exception. The success and cmdText fields are
 * shared by every step and are overwritten on each call.
 */
using SQLite;
using System;
using System.Reflection;

namespace GalroTo.InplaceUpgrade
{
    class UpgradeApp
    {
        /// <summary>
        /// Holds the result of the last step run; every step sets it in both its try and catch
        /// paths before returning it.
        /// </summary>
        bool success = true;
        string cmdText = string.Empty;
        GalroTo.BusinessLogic.blUserSetting m_blUserSetting = new BusinessLogic.blUserSetting();
        #region Upgrade
        public string RunUpgrade(SQLiteConnection connection, string newVersion)
        {
            switch (newVersion)
            {

                // An empty version means no version row exists yet, so one is inserted here
                // instead of updated.
                case "":
                    GalroTo.BusinessEntities.beUserSetting UserSetting = new BusinessEntities.beUserSetting();
                    UserSetting.ChangedBy = Helpers.Settings.Emp_Id;
                    UserSetting.ChangedDate = DateTime.Now;
                    UserSetting.Description = "OBROTRA App Version";
                    UserSetting.Emp_Id = Helpers.Settings.Emp_Id;
                    UserSetting.InterfaceType = "Text";
                    UserSetting.IsActive = true;
                    UserSetting.IsDefault = true;
                    // Name and Scope take the enum member's name, which is what the update
                    // statements match with Scope = 'VersionNumber'.
                    UserSetting.Name = Models.g_enm_UserSettings.VersionNumber.ToString();
                    UserSetting.Scope = Models.g_enm_UserSettings.VersionNumber.ToString();
                    UserSetting.Text = "5.8.94.10";
                    m_blUserSetting.InsertTablebeUserSetting(UserSetting);
                    return "5.8.94.10";
                case "5.8.94.10":
                    version_05_08_95(connection);
                    return "5.8.95.10";
                case "5.9.3.10":
                    version_05_09_06(connection);
                    return "5.9.06.10";
                default:
                    // Any unrecognised version is stamped with the running assembly's version.
                    String appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    currentVersion(connection, appVersion);
                    // This port is assigned every time the default branch runs.
                    Helpers.Settings.Port = "9310";
                    return appVersion;

            }
        }
        public bool currentVersion(SQLiteConnection connection, string currentVersion)
        {
            try
            {
                // update the version of the db
                cmdText = "UPDATE beUserSetting SET Text=? WHERE Scope = 'VersionNumber'";
                // The assembly version is bound as the single ? parameter of the update.
                connection.CreateCommand(cmdText, new object[] { Assembly.GetExecutingAssembly().GetName().Version.ToString() }).ExecuteScalar<string>();
                connection.Commit();
                success = true;
            }
            catch (Exception)
            {
                connection.Rollback();
                success = false;
            }
            return success;
        }
        /// <summary>
        /// 1. add new column  WorkOnClosedJobs, WorkOnClosedOperations in beEmployee Table
        /// 2. add new column  liveScanned IN beJob,LOCATION,beOperation Table
        /// </summary>
        public bool version_05_08_95(SQLiteConnection connection)
        {
            // On any failure the catch rolls back the whole step, including the version-row
            // update.
            try
            {
                // 1
                cmdText = "ALTER TABLE beEmployee ADD COLUMN WorkOnClosedJobs INTEGER DEFAULT 0";
                connection.Execute(cmdText);
                cmdText = "ALTER TABLE beEmployee ADD COLUMN WorkOnClosedOperations INTEGER DEFAULT 0";
                connection.Execute(cmdText);

                // 2
                cmdText = "ALTER TABLE beJob ADD COLUMN liveScanned INTEGER DEFAULT 0";
                connection.Execute(cmdText);
                cmdText = "ALTER TABLE beLocation ADD COLUMN liveScanned INTEGER DEFAULT 0";
                connection.Execute(cmdText);
                cmdText = "ALTER TABLE beOperation ADD COLUMN liveScanned INTEGER DEFAULT 0";
                connection.Execute(cmdText);

                // update the version of the db
                cmdText = "UPDATE beUserSetting SET Text='5.8.95.10' WHERE Scope = 'VersionNumber'";
                connection.Execute(cmdText);
                connection.Commit();
                success = true;
            }
            catch (Exception)
            {
                connection.Rollback();
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Updates the version number and sets the HTTP protocol
        /// </summary>
        public bool version_05_09_06(SQLiteConnection connection)
        {
            try
            {
                cmdText = "UPDATE beUserSetting SET Text='5.9.06.10' WHERE Scope = 'VersionNumber'";
                connection.Execute(cmdText);
                // This setting is not a database write, so a rollback in the catch does not undo
                // it.
                Helpers.Settings.HTTPProtocol = "http://";
                connection.Commit();
                success = true;
            }
            catch (Exception)
            {
                connection.Rollback();
                success = false;
            }
            return success;
        }
        #endregion
    }
}
