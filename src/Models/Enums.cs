/*
 * Declares enums for database and table names, connection states, export and overall task stages,
 * HTTP protocol choice, interface value types, user-setting and global-parameter keys, a job type
 * and a run mode. Every value comes from member position, starting at 0.
 */
using System;

namespace GalroTo.Models
{
    #region g_enm

    // [ DO NOT DELETE EVER! ARRAYING VALUES GOES DOWN ]
    public enum g_enm_DatabaseName { elretix }

    /// <summary>
    /// Values run beAttendanceSession = 0 to beMobileAppJobSession = 18.
    /// </summary>
    public enum g_enm_TableName
    {
        beAttendanceSession, beBioHandPunch, beDailyShiftBreak, beDailyValue, beEmployee, beGlobalParameters, beJob, beJobRestriction,
        beJobSession, beLocation, beOperation, bePayClass, bePayClassMember, bePayrollAccountDailyBalance, beShift, beUserSetting,
        beExceptionLog, beMobileAppAttendanceSession, beMobileAppJobSession
    }  // -- DO NOT DELETE and ALWAYS APPEND new value(s) AT THE END --

    public enum g_enm_ConnectionState
    { Open, Close }

    /// <summary>
    /// MaxExport is last, so its value 3 equals the number of stages before it.
    /// </summary>
    public enum g_enm_TaskExport { StartTask, AttendanceSessionTask, JobSessionTask, MaxExport }

    /// <summary>
    /// Same pattern with more stages: StartTask = 0 through LoadingClockOutTask = 4, so MaxExport =
    /// 5.
    /// </summary>
    public enum g_enm_OverallTask
    {
        StartTask, LoadingBioHandPunchLogs, LoadingAttendanceSessionTask, LoadingJobSessionTask, LoadingClockOutTask, MaxExport
    }

    public enum g_enm_HTTPProtocol
    {
        HTTPS, //0 = https
        HTTP	  //1 = http
    }

    public enum g_enm_InterfaceType
    {
        Text,
        Boolean
    }

    public enum g_enm_UserSettings
    {
        CompanyName,
        CompanyURL,
        CompanyPort,
        CompanyHTTPProtocol,
        VersionNumber
    }

    public enum g_enm_GlobalParameters
    {
        OPT_MA_ShowDataDaysBack,
        OPT_MA_ShowDataDaysNext,
        OPT_LOCK_OTCOnlyIsActive,
        OPT_MA_LiveBarcodeScanning,
        OPT_PP_MaxPasswordAttempts,
        OPT_GEN_ERPDirectJobDelimiter_Scanned
    }

    public enum g_enm_Jobtype { W }

    #endregion

    public enum Mode
    {
        Run, //0
        SetUp,
        Indirect
    }
}
