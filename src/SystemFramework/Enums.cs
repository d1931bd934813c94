/*
 * Defines named value sets for tabs, attendance and time-off rules, settings keys, record sources,
 * payroll file formats and many other options. Every enum is int-backed, and most members take
 * their value from position, starting at 0 and rising by one. Inserting or reordering a member
 * therefore changes the integer that any stored or compared value stands for. A few sets pin
 * values explicitly: some start at 1, some use -1 for an empty choice, and some carry the number
 * from the name as the value. No type holds state or behavior.
 */
namespace GalroTo.SystemFramework
{
    /// <summary>
    /// Values run PayrollDefinition = 0 to RelatedFiles = 5, then ShowAll = 6 and HideAll = 7;
    /// because ShowAll and HideAll sit last, a tab inserted before them shifts both of their
    /// values.
    /// </summary>
    public enum enmAccountTabs
    {
        PayrollDefinition, PayrollAccount, BankAccount, PayClass, PayClassSchedules, RelatedFiles, ShowAll, HideAll
    }

    /// <summary>
    /// MyMessages = 0 to RDCMarqueeMessages = 2, then ShowAll = 3 and HideAll = 4.
    /// </summary>
    public enum enmGlobalMessagingSystemTabs
    {
        MyMessages, ClockInOutMessages, RDCMarqueeMessages, ShowAll, HideAll
    }

    /// <summary>
    /// Jobs = 0 to CostCategory = 3, then ShowAll = 4 and HideAll = 5.
    /// </summary>
    public enum enmJobTabs
    {
        Jobs, Locations, LaborRateManagement, CostCategory, ShowAll, HideAll
    }

    /// <summary>
    /// Personal = 0 to Staff = 2, then ShowAll = 3 and HideAll = 4.
    /// </summary>
    public enum enmReportsTabs
    {
        Personal, Management, Staff, ShowAll, HideAll
    }

    /// <summary>
    /// Schedule = 0 to TimeOffSupervision = 5, then ShowAll = 6 and HideAll = 7.
    /// </summary>
    public enum enmSchedulerTabs
    {
        Schedule, Shift, Event, CompanyHoliday, PersonalTimeOffRequest, TimeOffSupervision, ShowAll, HideAll
    }

    /// <summary>
    /// Definition = 0 to Settings = 2, then ShowAll = 3 and HideAll = 4.
    /// </summary>
    public enum enmSkillTrainingTabs
    {
        Definition, TrainingProvider, Settings, ShowAll, HideAll
    }

    /// <summary>
    /// Emp = 0 to Role = 3, then ShowAll = 4 and HideAll = 5.
    /// </summary>
    public enum enmStaffTabs
    {
        Emp, Dept, Super, Role, ShowAll, HideAll
    }

    /// <summary>
    /// Requested = 0 is the default value of this type; Deleted = 4 is last.
    /// </summary>
    public enum enmTimeOffRequestStatus
    {
        Requested, Approved, Denied, Withdrawn, Deleted
    }

    /// <summary>
    /// Saved = 0 is the default; ThisWeekNoData = 3.
    /// </summary>
    public enum g_ApproveStatus
    {
        Saved, Approved, Confirmed, ThisWeekNoData
    }

    public enum g_AttTransSource
    {
        TransactionScreen, AutoPolicyScreen, DailyService, HolidayEvent
    }

    /// <summary>
    /// NO_Selection = 0, so an unset value of this type reads as no selection; the list then runs
    /// AbsentWithoutCallIn = 1 to Exemption = 13.
    /// </summary>
    public enum g_AttendancePolicies
    {
        NO_Selection, AbsentWithoutCallIn, AbsentConsecutiveDays, IrregularAttendance, MonitorJobDuration,
        AbsentWithoutPriorScheduling, AbsentWithPhysiciansNote, TerminatedEmployment, Miscellaneous, InitialBalance,
        BalanceAdjustment, NoPointsOnShift, BalanceAction, Exemption
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a member and an unset value matches no item. LateIn_01 to
    /// LateIn_10 take 1 to 10 and EarlyOut_01 to EarlyOut_10 take 11 to 20; for example EarlyOut_03
    /// = 13, so subtracting 10 from an EarlyOut value gives the number in its name.
    /// </summary>
    public enum g_AttendancePolicyIrregAttItem
    {
        LateIn_01 = 1, LateIn_02, LateIn_03, LateIn_04, LateIn_05, LateIn_06, LateIn_07, LateIn_08, LateIn_09, LateIn_10,
        EarlyOut_01, EarlyOut_02, EarlyOut_03, EarlyOut_04, EarlyOut_05, EarlyOut_06, EarlyOut_07, EarlyOut_08, EarlyOut_09, EarlyOut_10
    }

    /// <summary>
    /// Minutes = 0 to Years = 5 run in rising unit size, so a higher value is a larger unit;
    /// AfterShiftStart = 6 and CurrentDate = 7 follow and are not units.
    /// </summary>
    public enum g_AttendancePolicyListOptions
    {
        Minutes, Hours, Days, Weeks, Months, Years, AfterShiftStart, CurrentDate
    }

    public enum g_AttendancePolicyTypes
    {
        CHG, CR, BA, EX
    }

    public enum g_BaseDateOptions
    {
        TransactionDate, ShiftDate, WED
    }

    /// <summary>
    /// READ = 0 is the default; OVERWRITTEN = 4 is last.
    /// </summary>
    public enum g_DocumentActionType
    {
        READ, WRITE, DELETE, UPDATED, OVERWRITTEN
    }

    /// <summary>
    /// Holds the same member names in the same order as g_VMA_Setting, so a name converts to the
    /// same integer in both enums; changing one list alone ends that match.
    /// </summary>
    public enum g_EPA_Setting
    {
        ElretixConnString, ElretixCurrentDatabaseType, ElretixProviderString, ElretixServerName, ElretixInitialCatalog,
        ElretixServerPort, ElretixDatabaseName, ElretixUserID, ElretixPassword, ImportOn, ImportInterval, CommandTimeOut,
        ImportConnString, ImportProviderString, ImportServerName, ImportDirect, ImportDirectIP, ImportDirectPort,
        ImportInitialCatalog, I_SQL_SPEED, I_SQL_IMG_CONV, ImportServerPort, ImportDatabaseName, ImportUserID, ImportPassword,
        ExportOn, ExportInterval, ExportConnString, ExportProviderString, ExportServerName, ExportDirect, ExportDirectIP,
        ExportDirectPort, ExportInitialCatalog, ExportServerPort, ExportDatabaseName, ExportUserID, ExportPassword,
        ExportIntegratedSecurity, CancelBurdenRateMultiplier, ForceMultiplier2, SE_ZOB, AutoCalculateQuantities,
        ImportShiftInformation, ExportApprovedItemsOnly, Mode, AutoLaborSetting, LaborCostBasis, OracleConnectionType,
        ExportAutoIssue, E_PartConsumable, E_EnableZH, E_ZH_Emp, Dep_E_ZH_Emp, ExportAutoIssueMethod, AddExportNote, AddLogs,
        AddImportNote, MonitorElretixService, MonitorElretixReportService, MonitorElretixHandPunchService, ImportPayrollId,
        EnableNegativeTransactions, ExportJobMultiplier, ExportClosed, OnlyExportChangedRecords, AddDateToClockInOut,
        AddWEDToDescription, EGO_ClosedAP, E_BPR, E_InclFD, E_OvLT, E_Project, E_UserId_Default, E_UserId_DiffBR, E_IGNOR_SD,
        E_EnableLaborPremium, E_UpdateCompletedQty, Use980ExportRestrictions, DefaultMultiJobEmp, OnlyImportReleaseObjects,
        I_AutoResouces, I_AutoResoucesRemove, I_Trace, I_Trace_WO_Parts, I_ImpClosedOps, I_ImpClosedWO, I_ImpClosedWOCreatedDate,
        I_DrawingNumber, I_SetOperRunTime, I_ImpUnreleasedWO, I_ImpUnreleasedOps, I_EM_Records, I_Part_Records,
        I_NoConsumable_Parts, I_OnlyPratTraceReqTables, I_Part_Records_WO_Parts, ImportOperationVersion, I_KebLaborType,
        I_KebProjTag, I_PrimSuper, I_OPER_CHK, E_VMVersion, I_VMVersion, E_VMSiteId, I_VMSiteId, IAEF_Active, IAEF_LiveSync,
        IAEF_Address, IAEF_BasePayRate, IAEF_EmailAddress, IAEF_EmailAddress_Business, IAEF_EmailAddress_Personal,
        IAEF_MiddleInitial, IAEF_Phone, IAEF_Type, IAEF_EarningCode, ImportEmployeePersonalDetails, ExportShiftBreaksAll,
        ExportShiftBreaksOnlyUnpaid, E_LTTD_BD, E_LTTD_SD_BD, ImportIntegratedSecurity, VM_DBVersion,
        ExportAM3_AllowMainLocNegative, ExportAM3_CanExceedDesiredQuantity, ExportAM3_AlwaysRoundTo4DecimalPlaces,
        ExportAM3_IncludeBadQuantityInInventory, EAM3_ReverseCF, ExportAM3_UseAltLocs, ExportAM3_UseReqLocInsteadOfWOWarehouse,
        ExportInvTransDesc, ExportGoLiveDate, VM_DBType, ANSIJoinSyntax, ExportMED_NotInUse, ExportMED_UseMaximumDate,
        ExportMED_UseWeekEndingDate, ExportMED_MaximumExportDate
    }

    /// <summary>
    /// Hourly = 0 is the default; PartTime = 5 and FullTime = 6 sit after the category values.
    /// </summary>
    public enum g_EmpCategory
    {
        Hourly, Salary, Contractor, Agency, Other, PartTime, FullTime
    }

    public enum g_EmployeeAddressType
    {
        Work, Personal, Emergency, Other
    }

    /// <summary>
    /// Country = 0 through CompanyPosition = 10, then Custom01 to Custom05 take 11 to 15 and
    /// CustomNR01 to CustomNR24 take 16 to 39; for example CustomNR10 = 15 + 10 = 25. MaritalStatus
    /// follows at 40.
    /// </summary>
    public enum g_GlobalParameterScope
    {
        Country, ReasonCode, RelationshipType, City, PayClassMemberPremiumId, Branch, State, SKillStatus, PayrollDepartment,
        NamePrefix, CompanyPosition, Custom01, Custom02, Custom03, Custom04, Custom05,
        CustomNR01, CustomNR02, CustomNR03, CustomNR04, CustomNR05, CustomNR06, CustomNR07, CustomNR08, CustomNR09, CustomNR10,
        CustomNR11, CustomNR12, CustomNR13, CustomNR14, CustomNR15, CustomNR16, CustomNR17, CustomNR18, CustomNR19, CustomNR20,
        CustomNR21, CustomNR22, CustomNR23, CustomNR24, MaritalStatus, MedicalInfoType, EduAwardsType, EduAwardsQualification,
        EEOCode, Disibility, MilitaryStatus, UnionName, InspectUsingTypes, UnitsToCheckIn, UOM, InspectionPoint, BankInfoType,
        TrainersRateType, CostType, ChangeReason, EmployeeRoles, PositionCategory, PerformanceType, PerformanceResult, ScrapCode,
        Ethnicity, OPT_TEXT_Branch, MessageType, NoteType, BudgetaryDepartment, DisplayPayrollButton
    }

    /// <summary>
    /// None = 0 is the default, then Warning = 1 and NotAllowed = 2.
    /// </summary>
    public enum g_InspectionIncompletAction
    {
        None, Warning, NotAllowed
    }

    /// <summary>
    /// W = 0 here, the same as the one-member g_enm_Jobtype in GalroTo.Models.
    /// </summary>
    public enum g_JobType
    {
        W, M, MFG
    }

    /// <summary>
    /// None = 0, so an unset license code is None.
    /// </summary>
    public enum g_LicenseCode
    {
        None, Advanced_HR, Advanced_HR_FULL
    }

    /// <summary>
    /// Valid = 0, so a zero or unset result reads as Valid; the failures run InvalidCredentials = 1
    /// to IsLocked = 7.
    /// </summary>
    public enum g_LoginMessages
    {
        Valid, InvalidCredentials, PasswordTimeout, PasswordSuspended, PasswordSuspendedPermanently, PasswordExpired,
        UnableToConnectToServer, IsLocked
    }

    /// <summary>
    /// Default = 999 is the only named value; any other int can still be cast to this type but has
    /// no name.
    /// </summary>
    public enum g_MarqueeSpeed
    {
        Default = 999
    }

    public enum g_OperListBoxText
    {
        None, ShowResource, ShowOperDesc
    }

    public enum g_QuantityButton
    {
        Disabled, RecordQuantity
    }

    public enum g_RDCAccessArea
    {
        ACCT_Bal, ATTNDCE, JOB_ACT, TIME_CRD, WORK_LOG, SHFT_HST, SCHDL_RPT
    }

    /// <summary>
    /// AttendanceAndJob = 0 is the default; ClockOutAndJob = 3.
    /// </summary>
    public enum g_RDCMode
    {
        AttendanceAndJob, AttendanceOnly, JobOnly, ClockOutAndJob
    }

    /// <summary>
    /// Identifiers cannot start with a digit, so each name carries an underscore while its value is
    /// the bare number, e.g. (int)_40 is 40. No member equals 0, so the default value of this type
    /// matches none of them.
    /// </summary>
    public enum g_RDC_GridRowHeight
    {
        _20 = 20, _30 = 30, _40 = 40, _50 = 50, _60 = 60
    }

    public enum g_SalaryRange
    {
        Hourly, Yearly
    }

    /// <summary>
    /// ALL = 0 is the default. CurrentWeekEndingDate = 14 and PreviousWeekEndingDate = 15 sit last
    /// rather than beside WeekEndingDate = 1, so values do not group by period kind.
    /// </summary>
    public enum g_SearchPeriod
    {
        ALL, WeekEndingDate, CurrentDay, CurrentWeek, CurrentMonth, CurrentPayPeriod, CurrentYear, PreviousDay, PreviousWeek,
        PreviousMonth, PreviousPayPeriod, PreviousYear, Monthly, Custom, CurrentWeekEndingDate, PreviousWeekEndingDate
    }

    /// <summary>
    /// Each value equals the number in its name; _0 = 0 is also the default value of this type.
    /// </summary>
    public enum g_ShiftRoundingIncrement
    {
        _0 = 0, _15 = 15, _30 = 30, _60 = 60
    }

    /// <summary>
    /// APPR_ATT_POLICY_TRANS = 0 is the default; APPR_ATT = 25 and APPR_JOB = 26 sit at the end
    /// rather than beside the other APPR_ members.
    /// </summary>
    public enum g_Source
    {
        APPR_ATT_POLICY_TRANS, AUDIT_RPT, APPR_AUTO_BANK, AUTO_CLOCKOUT, AUTO_SHIFT, BANK_INFO, PAYROLL, APPR_EVENT_HOLIDAY,
        BREAK_SPLIT, RDC, OTC, EVENT_NOTE, SCALED, MEDICAL_INFO, EDU_AWARDS, EMP_SKILL, EMP_COST, EMP_ROLES, ROLEMGMT, COMPPOS,
        PERFORMANCE, EMPLOYEE_NOTE, LAB_PREM, SRVC_BPR, TIMEOFF_SYSTEM, APPR_ATT, APPR_JOB
    }

    /// <summary>
    /// OTC here is 1 while g_Source.OTC is 10, so the two types cannot be converted into each other
    /// by number, only by name.
    /// </summary>
    public enum g_SourceLayout
    {
        Default, OTC, LaborTracking
    }

    public enum g_TrainingResult
    {
        Pass, Failed
    }

    public enum g_TrainingScheduleButton
    {
        Lock, Unlock
    }

    public enum g_UOM
    {
        by_Stock, by_Usage
    }

    /// <summary>
    /// Same names in the same order as g_EPA_Setting, so each name has the same integer in both
    /// enums.
    /// </summary>
    public enum g_VMA_Setting
    {
        ElretixConnString, ElretixCurrentDatabaseType, ElretixProviderString, ElretixServerName, ElretixInitialCatalog,
        ElretixServerPort, ElretixDatabaseName, ElretixUserID, ElretixPassword, ImportOn, ImportInterval, CommandTimeOut,
        ImportConnString, ImportProviderString, ImportServerName, ImportDirect, ImportDirectIP, ImportDirectPort,
        ImportInitialCatalog, I_SQL_SPEED, I_SQL_IMG_CONV, ImportServerPort, ImportDatabaseName, ImportUserID, ImportPassword,
        ExportOn, ExportInterval, ExportConnString, ExportProviderString, ExportServerName, ExportDirect, ExportDirectIP,
        ExportDirectPort, ExportInitialCatalog, ExportServerPort, ExportDatabaseName, ExportUserID, ExportPassword,
        ExportIntegratedSecurity, CancelBurdenRateMultiplier, ForceMultiplier2, SE_ZOB, AutoCalculateQuantities,
        ImportShiftInformation, ExportApprovedItemsOnly, Mode, AutoLaborSetting, LaborCostBasis, OracleConnectionType,
        ExportAutoIssue, E_PartConsumable, E_EnableZH, E_ZH_Emp, Dep_E_ZH_Emp, ExportAutoIssueMethod, AddExportNote, AddLogs,
        AddImportNote, MonitorElretixService, MonitorElretixReportService, MonitorElretixHandPunchService, ImportPayrollId,
        EnableNegativeTransactions, ExportJobMultiplier, ExportClosed, OnlyExportChangedRecords, AddDateToClockInOut,
        AddWEDToDescription, EGO_ClosedAP, E_BPR, E_InclFD, E_OvLT, E_Project, E_UserId_Default, E_UserId_DiffBR, E_IGNOR_SD,
        E_EnableLaborPremium, E_UpdateCompletedQty, Use980ExportRestrictions, DefaultMultiJobEmp, OnlyImportReleaseObjects,
        I_AutoResouces, I_AutoResoucesRemove, I_Trace, I_Trace_WO_Parts, I_ImpClosedOps, I_ImpClosedWO, I_ImpClosedWOCreatedDate,
        I_DrawingNumber, I_SetOperRunTime, I_ImpUnreleasedWO, I_ImpUnreleasedOps, I_EM_Records, I_Part_Records,
        I_NoConsumable_Parts, I_OnlyPratTraceReqTables, I_Part_Records_WO_Parts, ImportOperationVersion, I_KebLaborType,
        I_KebProjTag, I_PrimSuper, I_OPER_CHK, E_VMVersion, I_VMVersion, E_VMSiteId, I_VMSiteId, IAEF_Active, IAEF_LiveSync,
        IAEF_Address, IAEF_BasePayRate, IAEF_EmailAddress, IAEF_EmailAddress_Business, IAEF_EmailAddress_Personal,
        IAEF_MiddleInitial, IAEF_Phone, IAEF_Type, IAEF_EarningCode, ImportEmployeePersonalDetails, ExportShiftBreaksAll,
        ExportShiftBreaksOnlyUnpaid, E_LTTD_BD, E_LTTD_SD_BD, ImportIntegratedSecurity, VM_DBVersion,
        ExportAM3_AllowMainLocNegative, ExportAM3_CanExceedDesiredQuantity, ExportAM3_AlwaysRoundTo4DecimalPlaces,
        ExportAM3_IncludeBadQuantityInInventory, EAM3_ReverseCF, ExportAM3_UseAltLocs, ExportAM3_UseReqLocInsteadOfWOWarehouse,
        ExportInvTransDesc, ExportGoLiveDate, VM_DBType, ANSIJoinSyntax, ExportMED_NotInUse, ExportMED_UseMaximumDate,
        ExportMED_UseWeekEndingDate, ExportMED_MaximumExportDate
    }

    /// <summary>
    /// Default = 0, so an unset mode is Default.
    /// </summary>
    public enum g_enmAutoAccrualModes
    {
        Default, Formula
    }

    /// <summary>
    /// The pieces group runs PerDay = 3, PerHour = 4, PerMinute = 5, but the loads group runs
    /// PerHour = 9, PerMinute = 10, PerDay = 11, so no fixed offset maps one group onto the other;
    /// UseOperationProcessType = 12 is last.
    /// </summary>
    public enum g_enmAutoLaborSetting
    {
        HoursPerPiece, MinutesPerPiece, DaysPerPiece, PiecesPerDay, PiecesPerHour, PiecesPerMinute, HoursPerLoad,
        MinutesPerLoad, DaysPerLoad, LoadsPerHour, LoadsPerMinute, LoadsPerDay, UseOperationProcessType
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a defined owner; Elretix is 1, ERP 2, Epicor 3 and ERP10
    /// 11.
    /// </summary>
    public enum g_enmDataOwner
    {
        /// <summary>
        /// ERP3 = 4, so each ERPn from ERP3 to ERP10 has the value n + 1.
        /// </summary>
        Elretix = 1, ERP, Epicor, ERP3, ERP4, ERP5, ERP6, ERP7, ERP8, ERP9, ERP10
    }

    public enum g_enmDefaultJobOrder
    {
        EmpDeptShiftGlobal, EmpShiftDeptGlobal
    }

    public enum g_enmDefaultListValue
    {
        /// <summary>
        /// Unassigned = -1 is the only member, a value that no zero-based position can take.
        /// </summary>
        Unassigned = -1
    }

    public enum g_enmDocModuleTypes
    {
        Injury, StaffMgmt, Skills, Accounts
    }

    public enum g_enmEmpExpiryType
    {
        /// <summary>
        /// NoExpiry = 0 is the default; Days to Years take 1 to 4 and Date = 5.
        /// </summary>
        NoExpiry, Days, Weeks, Months, Years, Date
    }

    public enum g_enmEndsType
    {
        /// <summary>
        /// Never = 0 is the default, then After = 1 and On = 2.
        /// </summary>
        Never, After, On
    }

    public enum g_enmErpNames
    {
        VisualManufacturing, Epicor
    }

    public enum g_enmExceptionId
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not an exception id; the values run to
        /// VMA_AUTO_ISSUE_EXCEPTION = 8.
        /// </summary>
        OVERDUE_STARTING_SHIFT = 1,
        CLOCKED_IN_OUTSIDE_PRE_POST_SHIFT_START,
        SHIFT_CLOCKOUT_NOT_RECORDED,
        EARLY_SHIFT_CLOCKOUT,
        AUTO_CLOCKOUT_EXCEPTION,
        CLOCKED_IN_WITHOUT_SHIFT,
        ELRETIX_VMA_EXCEPTION,
        VMA_AUTO_ISSUE_EXCEPTION
    }

    public enum g_enmExpiryNotification
    {
        First, Second, ExpiryDate
    }

    public enum g_enmExportMultiJobMode
    {
        /// <summary>
        /// PRORATE_HOURS = 0 is the default rather than NO_MODE, which is 3; PRORATE_HOURS_AND_COST
        /// = 4 is last.
        /// </summary>
        PRORATE_HOURS, PRORATE_COST, MACHINE_SHOP_MODE, NO_MODE, PRORATE_HOURS_AND_COST
    }

    public enum g_enmExternalProgramOption
    {
        /// <summary>
        /// Values are pinned at 1 and 2, so 0 is not a member and an unset value matches neither
        /// option.
        /// </summary>
        Option1 = 1, Option2 = 2
    }

    public enum g_enmFileName
    {
        ThinClient
    }

    public enum g_enmFrequency
    {
        /// <summary>
        /// Weekly = 1 and g_enmFrequency2.Week = 1 share a value, but Monthly = 3 while Month = 2,
        /// so the two frequency enums map to each other only by name.
        /// </summary>
        Daily, Weekly, BiWeekly, Monthly, BiMonthly, Yearly, WeekEndingDate
    }

    public enum g_enmFrequency2
    {
        /// <summary>
        /// Day = 0 to Year = 3, then PayPeriod = 4.
        /// </summary>
        Day, Week, Month, Year, PayPeriod
    }

    public enum g_enmHS_Analysis_Source
    {
        CauseOfIncident, ContributingFactors, FuturePreventativeMeasures, ViolatedSafetyRegulations, OtherConcerns
    }

    public enum g_enmHS_Injury_Source
    {
        Duty, AccidentType, InjuryType, DirectCause, ImmediatelyPost
    }

    public enum g_enmHS_ListItemScope
    {
        List_General_Classification, List_Main_Injury_Classification, List_Incident_Description_By, List_Injury_Accident_Type,
        List_Injury_Nature_Of_Injury, List_Injury_Body_Area, List_Treatment_Type, List_Analysis_Cause,
        List_Analysis_Contrib_Factors, List_Analysis_Violate_Safety
    }

    public enum g_enmInspectionInputType
    {
        Decimal, Degrees
    }

    public enum g_enmInspectionType
    {
        UseYesNo, UseValues
    }

    public enum g_enmInterval
    {
        Daily, ByPeriod
    }

    public enum g_enmLaborType
    {
        Direct, Indirect
    }

    public enum g_enmLinearGradientMode
    {
        /// <summary>
        /// Default is an alias of Horizontal, so both names are 0; ToString on 0 may return either
        /// name, and comparing to Default or Horizontal gives the same result.
        /// </summary>
        Horizontal, Vertical, ForwardDiagonal, BackwardDiagonal, Default = Horizontal
    }

    public enum g_enmMathSymbols
    {
        /// <summary>
        /// LessThan = 0 to GreaterThan = 4, with EqualTo = 2 in the middle.
        /// </summary>
        LessThan, LessThanOrEqualTo, EqualTo, GreaterThanOrEqualTo, GreaterThan
    }

    public enum g_enmMessageType
    {
        AtClockIn, AtClockOut, TimeOffRequest, GeneralMessage, AtNextRDCUsage
    }

    public enum g_enmOperationStatus
    {
        C, R, F, U, X
    }

    public enum g_enmPasswordStrengthIndex
    {
        /// <summary>
        /// None = 0 to MostStrong = 4 run from weakest to strongest, so a larger integer is a
        /// stronger rating.
        /// </summary>
        None, Weak, Medium, Strong, MostStrong
    }

    public enum g_enmPayrollFileFormat
    {
        /// <summary>
        /// None = -1 and ACCPAC_001 = 1 leave 0 undefined, so the default value of this type is
        /// neither None nor a format.
        /// </summary>
        None = -1,
        /// <summary>
        /// From here each line adds one, so Visual_Payroll_001 to Visual_Payroll_005 are 9 to 13,
        /// Visual_Payroll_006 is 48 and Generic_Custom_001 is 49.
        /// </summary>
        ACCPAC_001 = 1,
        ADP_PaySpecialist_001,
        ADP_PatAtWork_001,
        ADP_PCforPayroll_001,
        Ceridian_001,
        Ceridian_DayForce_001,
        Ceridian_Insync_001,
        Paychex_001,
        Visual_Payroll_001,
        Visual_Payroll_002,
        Visual_Payroll_003,
        Visual_Payroll_004,
        Visual_Payroll_005,
        Ceridian_TruncatedPRISIM_001,
        Microsoft_Dynamics_Canadian_Payroll_001,
        Custom_001,
        Custom_CTI_002,
        Custom_CTI_002_980,
        ClientAccountingSuitePremier,
        Generic_Time_001,
        Generic_Decimal_001,
        Generic_Decimal_002,
        ADP_PC_Payroll_001,
        ADP_PayXpert_001,
        SAP_001,
        SAP_002,
        ADP_WorkforceNow_001,
        ADP_WorkforceNow_002,
        ADP_WorkforceNow_003,
        ADP_WorkforceNow_004,
        ADP_WorkforceNow_005,
        ADP_WorkforceNow_006,
        ADP_WorkforceNow_007,
        ADP_WorkforceNow_008,
        Execupay_001,
        Fidelity_001,
        Paycom_001,
        Paycor_001,
        Paycor_002,
        Payworks_001,
        Payworks_002,
        Proliant,
        Nebs_PayWeb,
        ADP_Team_Pay_001,
        Jonas,
        Can_Pay,
        Can_Pay_002,
        Visual_Payroll_006,
        Generic_Custom_001
    }

    public enum g_enmProcessRule
    {
        Days_Worked, Prior_Worked_Period
    }

    public enum g_enmRDCInterfaceLayout
    {
        /// <summary>
        /// NA = 0 is the default, and each Layout value equals the number in its name, e.g.
        /// Layout_003 = 3.
        /// </summary>
        NA, Layout_001, Layout_002, Layout_003, Layout_004
    }
}
