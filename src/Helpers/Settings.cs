/*
 * Persists the app's configuration values and session flags as key/value pairs through the
 * Plugin.Settings cross-platform store. Every public static property pairs a private key constant
 * with a private default value. Its getter asks CrossSettings.Current for the stored value and
 * falls back to the default when that key has never been written; its setter writes the new value
 * straight back. The class keeps no state of its own, so values outlive the process and every
 * caller reads whatever the last setter wrote. No call order is required: a read before any write
 * simply returns the default.
 */
using System.Collections.Generic;
using Plugin.Settings.Abstractions;
using Plugin.Settings;

namespace GalroTo.Helpers
{
    /// <summary>
    /// Static class holding the application settings.
	/// All settings are laid out the same exact way with getters
	/// and setters. 
    /// </summary>
  public static class Settings
  {
      /// <summary>
      /// Every property goes through this getter, which fetches CrossSettings.Current on each
      /// access rather than caching it, so the class always talks to whatever store the plugin
      /// currently exposes.
      /// </summary>
      private static ISettings AppSettings
      {
          get
          {
              return CrossSettings.Current;
          }
      }

      #region SettingsTokens
      /// <summary>
      /// These strings are the identities of the values in the persistent store. Changing one
      /// orphans any value already saved under the old string, and the getter then falls back to
      /// its default. Two properties sharing a key would overwrite each other's value.
      /// </summary>
      private const string SettingsKey = "settings_key";
      /// <summary>
      /// The string value is used exactly as written. IsLoginIn reads and writes through this
      /// constant, so the stored key text must stay as it is.
      /// </summary>
      private const string IsLoggedInTokenKey = "isloggedid_key";
      private const string IsRegisterInTokenKey = "isRegisterIn_key";
      private const string AccessRequestedTokenKey = "accessRequested_key";
      private const string IsRunningTokenKey = "isrunning_key";
      private const string AllowAttJobSessionWithoutGPSTokenKey = "AllowAttJobSessionWithoutGPS_key";
      private const string LiveBarcodeScanningTokenKey = "LiveBarcodeScanning_key";
      private const string WorkOnClosedJobsTokenKey = "WorkOnClosedJobs_key";
      private const string WorkOnClosedOperationsTokenKey = "WorkOnClosedOperations_key";
      private const string CompanyNameTokenKey = "companyName_key";
      private const string CompanyServiceURLTokenKey = "companyServiceURL_key";
      private const string HTTPProtocolTokenKey = "companyServiceHttpProtocol_key";
      private const string CompanyPortTokenKey = "companyPort_key";
      private const string CompanyServiceIPTokenKey = "companyServiceIP_key";
      private const string EmpIdTokenKey = "empId_key";
      private const string HandPunchIdTokenKey = "HandPunchId_key";
      private const string DeptIdTokenKey = "deptId_key";
      private const string BudgetaryDepartmentTokenKey = "BudgetaryDepartment_key";
      private const string ShowDataDaysBackTokenKey = "DataDaysBack_key";
      private const string ShowDataDaysNextTokenKey = "DataDaysNext_key";
      private const string MaxPasswordAttemptsTokenKey = "MaxPasswordAttempts_key";
      private const string ScannedDelimiterTokenKey = "ScannedDelimiter_key";
      private const string CurrentPasswordAttemptsTokenKey = "CurrentPasswordAttempts_key";
      private const string ErrorTokenKey = "error_key";
      private const string DeviceID1TokenKey = "deviceID1_key";
      private const string DeviceID2TokenKey = "deviceID2_key";
      #endregion

      /// <summary>
      /// Gets or sets the general settings.
      /// </summary>
      /// <value>The general settings.</value>
      public static string GeneralSettings
      {
          get
          {
              // Returns SettingsDefault, an empty string, until something has been stored under
              // SettingsKey.
              return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(SettingsKey, value);
          }
      }

      /// <summary>
      /// An unset value reads as -1 from EmpIdTokenDefault. A stored -1 and a value that was never
      /// written therefore look the same to callers.
      /// </summary>
      public static int Emp_Id
      {
          get
          {
              return AppSettings.GetValueOrDefault(EmpIdTokenKey, EmpIdTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(EmpIdTokenKey, value);
          }
      }

      /// <summary>
      /// Unlike the numeric identifiers, this one is a string, and its unset fallback is the
      /// literal in HandPunchIdTokenDefault rather than an empty value.
      /// </summary>
      public static string HandPunchId
      {
          get
          {
              return AppSettings.GetValueOrDefault(HandPunchIdTokenKey, HandPunchIdTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(HandPunchIdTokenKey, value);
          }
      }

      /// <summary>
      /// Follows the same -1 fallback as Emp_Id, and is stored under its own key so the two never
      /// clash.
      /// </summary>
      public static int Dept_Id
      {
          get
          {
              return AppSettings.GetValueOrDefault(DeptIdTokenKey, DeptIdTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(DeptIdTokenKey, value);
          }
      }

      public static int BudgetaryDepartment
      {
          get
          {
              return AppSettings.GetValueOrDefault(BudgetaryDepartmentTokenKey, BudgetaryDepartmentTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(BudgetaryDepartmentTokenKey, value);
          }
      }

      /// <summary>
      /// This value and ShowDataDaysNext both fall back to -1 when never written. A caller using
      /// them as day counts gets -1 on a fresh store, not 0.
      /// </summary>
      public static int ShowDataDaysBack
      {
          get
          {
              return AppSettings.GetValueOrDefault(ShowDataDaysBackTokenKey, ShowDataDaysBackDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(ShowDataDaysBackTokenKey, value);
          }
      }

      public static int ShowDataDaysNext
      {
          get
          {
              return AppSettings.GetValueOrDefault(ShowDataDaysNextTokenKey, ShowDataDaysNextDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(ShowDataDaysNextTokenKey, value);
          }
      }

      /// <summary>
      /// On a fresh store, MaxPasswordAttempts reads -1 while CurrentPasswordAttempts reads 0. The
      /// two defaults differ, so code comparing them sees that gap until a maximum has been saved.
      /// </summary>
      public static int MaxPasswordAttempts
      {
          get
          {
              return AppSettings.GetValueOrDefault(MaxPasswordAttemptsTokenKey, MaxPasswordAttemptsDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(MaxPasswordAttemptsTokenKey, value);
          }
      }

      /// <summary>
      /// Falls back to an empty string, not null, when no delimiter has been saved.
      /// </summary>
      public static string ScannedDelimiter
      {
          get
          {
              return AppSettings.GetValueOrDefault(ScannedDelimiterTokenKey, ScannedDelimiterDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(ScannedDelimiterTokenKey, value);
          }
      }

      /// <summary>
      /// Every increment or reset is a separate setter call that writes to the store at once, so
      /// the count survives a restart of the app.
      /// </summary>
      public static int CurrentPasswordAttempts
      {
          get
          {
              return AppSettings.GetValueOrDefault(CurrentPasswordAttemptsTokenKey, CurrentPasswordAttemptsDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(CurrentPasswordAttemptsTokenKey, value);
          }
      }

      public static string CompanyName
      {
          get
          {
              return AppSettings.GetValueOrDefault(CompanyNameTokenKey, CompanyNameTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(CompanyNameTokenKey, value);
          }
      }

      /// <summary>
      /// The port is kept as a string, not an int. Its unset fallback is the string "9310", so a
      /// caller expecting a number must parse it itself.
      /// </summary>
      public static string Port
      {
          get
          {
              return AppSettings.GetValueOrDefault(CompanyPortTokenKey, CompanyPortTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(CompanyPortTokenKey, value);
          }
      }

      public static string CompanyServiceURL
      {
          get
          {
              return AppSettings.GetValueOrDefault(CompanyServiceURLTokenKey, CompanyServiceURLTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(CompanyServiceURLTokenKey, value);
          }
      }

      public static string HTTPProtocol
      {
          get
          {
              return AppSettings.GetValueOrDefault(HTTPProtocolTokenKey, HTTPProtocolTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(HTTPProtocolTokenKey, value);
          }
      }

      /// <summary>
      /// Falls back to string.Empty, so an unconfigured address reads as an empty string rather
      /// than null.
      /// </summary>
      public static string CompanyServiceIP
      {
          get
          {
              return AppSettings.GetValueOrDefault(CompanyServiceIPTokenKey, CompanyServiceIPTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(CompanyServiceIPTokenKey, value);
          }
      }

      /// <summary>
      /// Like every string setting here, this holds one value under one key. Each write replaces
      /// the previous text, so only the latest message is kept.
      /// </summary>
      public static string Error
      {
          get
          {
              return AppSettings.GetValueOrDefault(ErrorTokenKey, ErrorTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(ErrorTokenKey, value);
          }
      }
      /// <summary>
      /// DeviceID1 and DeviceID2 live under separate keys and both fall back to an empty string.
      /// Either one can be written or cleared without touching the other.
      /// </summary>
      public static string DeviceID1
      {
          get
          {
              return AppSettings.GetValueOrDefault(DeviceID1TokenKey, DeviceID1TokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(DeviceID1TokenKey, value);
          }
      }

      public static string DeviceID2
      {
          get
          {
              return AppSettings.GetValueOrDefault(DeviceID2TokenKey, DeviceID2TokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(DeviceID2TokenKey, value);
          }
      }

      /// <summary>
      /// All boolean flags from here on fall back to false, so on a fresh store every one of them
      /// reads false until a setter stores true.
      /// </summary>
      public static bool IsRegisterIn
      {
          get
          {
              return AppSettings.GetValueOrDefault(IsRegisterInTokenKey, IsRegisterInTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(IsRegisterInTokenKey, value);
          }
      }
      /// <summary>
      /// This property reads and writes the key held in IsLoggedInTokenKey. The property name and
      /// the key constant differ, but they refer to the same stored value.
      /// </summary>
      public static bool IsLoginIn
      {
          get
          {
              return AppSettings.GetValueOrDefault(IsLoggedInTokenKey, IsLoggedInTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(IsLoggedInTokenKey, value);
          }
      }

      public static bool AccessRequested
      {
          get
          {
              return AppSettings.GetValueOrDefault(AccessRequestedTokenKey, AccessRequestedTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(AccessRequestedTokenKey, value);
          }
      }

      /// <summary>
      /// Reads false until true has been stored, so the feature this flag gates stays off on a
      /// fresh store.
      /// </summary>
      public static bool AllowAttJobSessionWithoutGPS
      {
          get
          {
              return AppSettings.GetValueOrDefault(AllowAttJobSessionWithoutGPSTokenKey, AllowAttJobSessionWithoutGPSTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(AllowAttJobSessionWithoutGPSTokenKey, value);
          }
      }

      public static bool LiveBarcodeScanning
      {
          get
          {
              return AppSettings.GetValueOrDefault(LiveBarcodeScanningTokenKey, LiveBarcodeScanningTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(LiveBarcodeScanningTokenKey, value);
          }
      }

      public static bool WorkOnClosedJobs
      {
          get
          {
              return AppSettings.GetValueOrDefault(WorkOnClosedJobsTokenKey, WorkOnClosedJobsTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(WorkOnClosedJobsTokenKey, value);
          }
      }

      public static bool WorkOnClosedOperations
      {
          get
          {
              return AppSettings.GetValueOrDefault(WorkOnClosedOperationsTokenKey, WorkOnClosedOperationsTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(WorkOnClosedOperationsTokenKey, value);
          }
      }

      /// <summary>
      /// Because the flag is persisted, a true written earlier is still read as true after the app
      /// restarts, unless something sets it back to false.
      /// </summary>
      public static bool IsRunning
      {
          get
          {
              return AppSettings.GetValueOrDefault(IsRunningTokenKey, IsRunningTokenDefault);
          }
          set
          {
              AppSettings.AddOrUpdateValue(IsRunningTokenKey, value);
          }
      }

      #region Defaults
      /// <summary>
      /// These static readonly fields are declared below the properties, but their initializers run
      /// before the first access to any static member. The getters therefore never see them
      /// unassigned, whatever their order in the file.
      /// </summary>
      private static readonly string SettingsDefault = string.Empty;
      private static readonly string SettingsStringHttpURLPrefix = "";
      private static readonly bool IsLoggedInTokenDefault = false;
      private static readonly bool IsRegisterInTokenDefault = false;
      private static readonly bool AccessRequestedTokenDefault = false;
      private static readonly bool IsRunningTokenDefault = false;
      private static readonly bool AllowAttJobSessionWithoutGPSTokenDefault = false;
      private static readonly bool LiveBarcodeScanningTokenDefault = false;
      private static readonly bool WorkOnClosedJobsTokenDefault = false;
      private static readonly bool WorkOnClosedOperationsTokenDefault = false;
      /// <summary>
      /// CompanyName and HandPunchId fall back to the same literal, so a fresh store reports
      /// identical values for both.
      /// </summary>
      private static readonly string CompanyNameTokenDefault = "elretix";
      private static readonly string CompanyServiceURLTokenDefault = "";
      private static readonly string HTTPProtocolTokenDefault = "http://";
      private static readonly string CompanyPortTokenDefault = "9310";
      private static readonly string CompanyServiceIPTokenDefault = string.Empty;
      /// <summary>
      /// All numeric defaults except CurrentPasswordAttemptsDefault are -1. For example, on a fresh
      /// store Dept_Id, BudgetaryDepartment and ShowDataDaysBack each return -1.
      /// </summary>
      private static readonly int EmpIdTokenDefault = -1;
      private static readonly string HandPunchIdTokenDefault = "elretix";
      private static readonly int DeptIdTokenDefault = -1;
      private static readonly int BudgetaryDepartmentTokenDefault = -1;
      private static readonly int ShowDataDaysBackDefault = -1;
      private static readonly int ShowDataDaysNextDefault = -1;
      private static readonly int MaxPasswordAttemptsDefault = -1;
      private static readonly string ScannedDelimiterDefault = string.Empty;
      /// <summary>
      /// This is the only numeric default of 0, so a counter that was never written starts counting
      /// from zero.
      /// </summary>
      private static readonly int CurrentPasswordAttemptsDefault = 0;
      private static readonly string ErrorTokenDefault = string.Empty;
      private static readonly string DeviceID1TokenDefault = string.Empty;
      private static readonly string DeviceID2TokenDefault = string.Empty;
      #endregion
  }
}
