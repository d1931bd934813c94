/*
 * Declares the shared enumerations for screens, weekdays, rounding, report names, search keys,
 * grid column layouts and skill statuses. No member is given an explicit value, so each is an int
 * numbered from zero in declaration order. Inserting or reordering a member renumbers every member
 * after it. Each grid column enum ends in MaxColumns, whose value equals the number of columns
 * before it, Hidden_ entries included. The types hold no state and no methods; they only name
 * these positions.
 */
using System.Resources;
using Xamarin.Forms;


namespace GalroTo.SystemFramework
{
	/// <summary>
	/// Ninety members numbered 0 to 89, from frmAccounts at 0 to frmRptEmployeeSkills at 89; adding
	/// a screen anywhere but the end shifts the value of every screen below it.
	/// </summary>
	public enum g_enmScreenNames
	{
		frmAccounts,
		frmAttPayApproval,
		frmEpAttPayApproval,
		frmChangePassword,
		frmCard,
		frmEmail,
		frmEngineeringType,
		frmExeptionManagement,
		frmGlobalParameter,
		frmBioHandPunch,
		frmHR,
		frmJob,
		frmEpJob,
		frmJobApproval,
		frmEpJobApproval,
		frmJobSearch,
		frmLicenses,
		frmLocationSearch,
		frmMap,
		frmOptions,
		frmOTC,
		frmEpOTC,
		frmPayrollProcessing,
		frmPrintOptions,
		frmRDCTerminalManagement,
		frmRptMySchedule,
		frmRptMyTimeCard,
		frmRptAccountUsageBalances,
		frmRptBankAccountScheduling,
		frmRptEmployeeShiftAssignments,
		frmRptScheduledEvents,
		frmRptTimeCards,
		frmReportManagement,
		frmRptLaborTracking,
		frmRptPayrollLabor,
		frmScheduler,
		frmStaff,
		frmLockDown,
		frmProcessRule,
		MDIDashboard,
		frmRptWorkBalance,
		frmRptDailyWorkBalances,
		frmRptEmployeeBankAccountUsage,
		frmRptERPAudit,
		frmEpRptERPAudit,
		frmWorkTeams,
		frmAttendancePolicy,
		frmAttendancePolicyTrans,
		frmAttendancePolicyTransactions,
		frmHS_ListItems,
		frmInjuryIllness,
		frmCompanyPosition,
		frmReasonCode,
		frmRptLaborChargeability,
		frmRptLaborChargeabilitySummary,
		frmRptEmployeeAttendance,
		frmRptEmployee_BirthDate,
		frmRptEmployee_Category,
		frmRptEmployee_DefaultJob,
		frmRptEmployee_Department,
		frmRptEmployee_EmailAddress,
		frmRptEmployee_EmployesAsAt,
		frmRptEmployee_HireDate,
		frmRptEmployee_LeftEmployment,
		frmRptEmployee_Locked,
		frmRptEmployee_PhoneNumbers,
		frmRptEmployee_PositionHeld,
		frmRptEmployee_PrimarySupervisor,
		frmRptEmployeeAccountTotals,
		frmRptEmployeeAttendance_Weekly,
		frmRptInjuryAndIllnessIncident,
		frmRptEmployeeMaintenance,
		frmRptTrainingEvents,
		frmBenefits,
		frmPeriodLimits,
		frmInspectionTemplate,
		frmRptManufacturingEngineering,
		frmCostCategory,
		frmEmployeeCosts,
		frmSkillsTraining,
		frmCalendarSchedule,
		frmDocumentControl,
		frmRptVisualTraveller,
		frmRptEmployeePayrollAccountUsage,
		frmRptBankAccountBalances,
		frmRpt980BankBalances,
		frmRptNotesReview,
		frmGlobalMessagingSystem,
		frmTimeOff,
		frmRptEmployeeSkills,
	}

	/// <summary>
	/// Values run from Sunday at 0 to Saturday at 6, the same numbering as System.DayOfWeek, so a
	/// cast between the two keeps the day.
	/// </summary>
	public enum g_enmWeekdays
	{
		Sunday,
		Monday,
		Tuesday,
		Wednesday,
		Thursday,
		Friday,
		Saturday
	}

	/// <summary>
	/// ShiftTime is 0, so a default or unset value of this type reads as ShiftTime.
	/// </summary>
	public enum g_enmTimeOffEventDaiylyHourOptions
	{
		ShiftTime,
		Duration,
		Begin_EndTime
	}

	public enum g_enmShiftGroupDayOverride
	{
		Occurrences,
		Expires
	}

	public enum g_enmRoundingFunction
	{
		ClockingIn,
		ClockingOut,
		StartingJob,
		StoppingJob
	}

	public enum g_enmRoundingDirection
	{
		/// <summary>
		/// ToTheNext is 0 and so is the default direction; ToTheNearest is 2.
		/// </summary>
		ToTheNext,
		ToThePrevious,
		ToTheNearest
	}

	public enum g_enmRptDailyWorkBalances_ColumnFilter
	{
		Attendance,
		Job,
		Payroll,
		Variance
	}

	/// <summary>
	/// A_Pre7_1 is 0 and B_7_1_Post is 1, so comparing with &lt; or &gt; orders them as declared.
	/// </summary>
	public enum g_enmVM_Versions
	{
		A_Pre7_1,
		B_7_1_Post
	}

	/// <summary>
	/// Resource is 0, so an unset value of this type reads as Resource.
	/// </summary>
	public enum g_enmWorkTeams
	{
		Resource,
		GroupLine
	}

	/// <summary>
	/// The blank lines only group the prefixes; numbering does not restart, so the P_ names are 0
	/// to 6, E_ 7 to 18, C_ 19 to 20, S_ 21 to 38 and I_ 39 to 41.
	/// </summary>
	public enum g_enmReportSystemNames
	{
		P_MY_ACC_BALANCES,
		P_MY_ATTENDANCE,
		P_MY_JOB_ACTIVITY,
		P_MY_TIME_CARD,
		P_MY_WORK_LOG,
		P_MY_SHIFT_HISTORY,
		P_MY_SCHEDULE_REPORT,

		E_BIRTHDAYS,
		E_CATEGORIES,
		E_COMPANY_POS_HELD,
		E_DEPARTMENTS,
		E_EMAIL_ADDRESSES,
		E_EMPLOYED_AS_OF_DATE,
		E_EMP_DEFAULT_JOBS,
		E_HIRE_DATES,
		E_LEFT_EMPLOYMENT,
		E_LOCKED,
		E_PHONE_NUMBERS,
		E_PRIMARY_SUPERVISORS,

		C_ROLES,
		C_SUPERVISION,

		S_ATTENDANCE,
		S_ATTENDANCE_WEEKLY,
		S_LABOR_TRACKING,
		S_DAILY_WORK_BALANCES,
		S_NOTES_REVIEW,
		S_LABOR_CHG,
		S_LABOR_CHG_SUMMARY,
		S_EMP_PAYROLL_ACC_USAGE,
		S_EMP_BANK_ACC_USAGE,
		S_BANK_ACC_BALANCES,
		S_SCH_BANK_ACC_USAGE,
		S_EMP_PAYROLL_ACC_TOTALS,
		S_EMP_BANK_ACC_TOTALS,
		S_BANK_ACC_SCHEDULING,
		S_VACATION_ACC_SCHEDULING,
		S_SCHEDULED_EVENTS,
		S_EMP_SHIFT_ASSIGNMENTS,
		S_ATT_POLICY_TRANSACTIONS,

		I_INJ_ILL_INCIDENTS,
		I_LOG_WORK_RELATED_INJ,
		I_SUM_WORK_RELATED_INJ
	}

	/// <summary>
	/// Default is 14, not 0, so default(g_enmSearchBy) and an unset field give Branch rather than
	/// Default.
	/// </summary>
	public enum g_enmSearchBy
	{
		Branch,
		EmployeeId,
		FamilyName,
		FirstName,
		Department,
		Supervisors,
		Shift,
		EmployeeCategory,
		Custom01,
		Custom02,
		Custom03,
		Custom04,
		Custom05,
		PayClassGroup,
		Default,
		DepartmentShift,
		PayrollId,
		PrimarySupervisor,
		BudgetaryDepartment,
		Project,
		Tag
	}

	/// <summary>
	/// Each member's value is its column's zero-based position: the visible columns take 0 to 38,
	/// the three Hidden_ columns 39 to 41, and MaxColumns is 42, the total column count.
	/// </summary>
	public enum g_enm_frmAttPayApproval_fpMain
	{
		EmployeeName,
		EmployeeId,
		BaseDate,
		DeleteAttendance,
		ShiftName,
		Source,
		ClockInTerminalName,
		ClockOutTerminalName,
		OrigClockIn,
		OrigClockOut,
		ClockIn,
		ClockOut,
		PaidBreaks,
		UnpaidBreaks,
		TotalTime,
		ProRatedPaidJobTotal,
		TotalAttendancePayroll,
		PayClassName,
		PayrollId,
		Payroll1,
		Payroll2,
		Payroll3,
		PayrollOther,
		TotalPayroll,
		TotalPremium,
		TotalPremiumPayroll,
		TotalHourlyStaff,
		TotalBank,
		TotalBank_All,
		TotalAccountHours,
		LockStatus,
		NoteAttendance,
		NoteSystem,
		NoteHoliday,
		Exceptions,
		RDC,
		Approve,
		ApprovedBy,
		ApprovalStatus,

		Hidden_BaseDate,
		Hidden_EmpId,
		Hidden_AttSess_Id,
		MaxColumns
	}

	/// <summary>
	/// Same members in the same order as g_enm_frmAttPayApproval_fpMain, so each name has the same
	/// value in both and MaxColumns is again 42; changing one list without the other breaks that
	/// match.
	/// </summary>
	public enum g_enm_frmEpAttPayApproval_fpMain
	{
		EmployeeName,
		EmployeeId,
		BaseDate,
		DeleteAttendance,
		ShiftName,
		Source,
		ClockInTerminalName,
		ClockOutTerminalName,
		OrigClockIn,
		OrigClockOut,
		ClockIn,
		ClockOut,
		PaidBreaks,
		UnpaidBreaks,
		TotalTime,
		ProRatedPaidJobTotal,
		TotalAttendancePayroll,
		PayClassName,
		PayrollId,
		Payroll1,
		Payroll2,
		Payroll3,
		PayrollOther,
		TotalPayroll,
		TotalPremium,
		TotalPremiumPayroll,
		TotalHourlyStaff,
		TotalBank,
		TotalBank_All,
		TotalAccountHours,
		LockStatus,
		NoteAttendance,
		NoteSystem,
		NoteHoliday,
		Exceptions,
		RDC,
		Approve,
		ApprovedBy,
		ApprovalStatus,

		Hidden_BaseDate,
		Hidden_EmpId,
		Hidden_AttSess_Id,
		MaxColumns
	}

	/// <summary>
	/// 64 visible columns numbered 0 to 63, then nine Hidden_ columns at 64 to 72, giving
	/// MaxColumns 73.
	/// </summary>
	public enum g_enm_fpMain_JobApproval
	{
		History,
		EmployeeName,
		EmployeeId,
		BaseDate,
		ShiftName,
		DeleteJob,
		Job,
		CostCategory,
		JobPartName,
		Operation,
		Q_OrderQty,
		Q_CompletedQty,
		Q_Variance,
		Q_PercentComplete,
		Q_CompletionStatus,
		T_EstimatedHours,
		T_WorkedHours,
		T_Variance,
		T_PercentComplete,
		T_CompletionStatus,
		OperOutOfSeqName,
		Source,
		StartTerminal,
		StopTerminal,
		Location,
		Department,
		Quantity,
		Scrap,
		Mode,
		OperComplete,
		Multiplier,
		OrigStart,
		OrigStop,
		Start,
		Stop,
		StraightTotal,
		StraightPaid,
		StraightUnpaid,
		StraightBreakTotal,
		StraightBreakPaid,
		StraightBreakUnpaid,
		ManualProratedTotal,
		ManualProratedPaid,
		ManualProratedUnpaid,
		ProratedTotal,
		ProratedPaid,
		ProratedUnpaid,
		ProratedBreakTotal,
		ProratedBreakPaid,
		ProratedBreakUnpaid,
		ProratedDecimal,
		BurdenStart,
		BurdenStop,
		ProLocationHours,
		AHrs,
		BHrs,
		CHrs,
		LaborRateChanged,
		LockStatus,
		NoteJob,
		NoteSystem,
		Exceptions,
		Approve,
		ApprovedBy,

		Hidden_BaseDate,
		Hidden_EmpId,
		Hidden_AttSess_Id,
		Hidden_JobSess_Id,
		Hidden_Job_Id,
		Hidden_Oper_Id,
		Hidden_Loc_Id,
		Hidden_Dept_Id,
		Hidden_MultiplierPayAcc_Id,
		MaxColumns
	}

	/// <summary>
	/// AssemblySeq after Operation and LocationGroup before Location push later columns along
	/// compared with g_enm_fpMain_JobApproval: Q_OrderQty is 10 there but 11 here, and Location is
	/// 24 there but 26 here. MaxColumns comes to 75, so values of the two enums cannot be cast into
	/// each other.
	/// </summary>
	public enum g_enm_fpMain_EpJobApproval
	{
		History,
		EmployeeName,
		EmployeeId,
		BaseDate,
		ShiftName,
		DeleteJob,
		Job,
		CostCategory,
		JobPartName,
		Operation,
		AssemblySeq,
		Q_OrderQty,
		Q_CompletedQty,
		Q_Variance,
		Q_PercentComplete,
		Q_CompletionStatus,
		T_EstimatedHours,
		T_WorkedHours,
		T_Variance,
		T_PercentComplete,
		T_CompletionStatus,
		OperOutOfSeqName,
		Source,
		StartTerminal,
		StopTerminal,
		LocationGroup,
		Location,
		Department,
		Quantity,
		Scrap,
		Mode,
		OperComplete,
		Multiplier,
		OrigStart,
		OrigStop,
		Start,
		Stop,
		StraightTotal,
		StraightPaid,
		StraightUnpaid,
		StraightBreakTotal,
		StraightBreakPaid,
		StraightBreakUnpaid,
		ManualProratedTotal,
		ManualProratedPaid,
		ManualProratedUnpaid,
		ProratedTotal,
		ProratedPaid,
		ProratedUnpaid,
		ProratedBreakTotal,
		ProratedBreakPaid,
		ProratedBreakUnpaid,
		ProratedDecimal,
		BurdenStart,
		BurdenStop,
		ProLocationHours,
		AHrs,
		BHrs,
		CHrs,
		LaborRateChanged,
		LockStatus,
		NoteJob,
		NoteSystem,
		Exceptions,
		Approve,
		ApprovedBy,

		Hidden_BaseDate,
		Hidden_EmpId,
		Hidden_AttSess_Id,
		Hidden_JobSess_Id,
		Hidden_Job_Id,
		Hidden_Oper_Id,
		Hidden_Loc_Id,
		Hidden_Dept_Id,
		Hidden_MultiplierPayAcc_Id,
		MaxColumns
	}

	/// <summary>
	/// 39 visible columns from ChangedBy at 0 to BasePayRateAverage at 38, hidden columns at 39 to
	/// 41, and MaxColumns 42; that count matches the attendance approval grids, but the columns at
	/// each position differ.
	/// </summary>
	public enum  g_enm_frmJobChangeHistory
	{
		ChangedBy,
		ChangedDate,
		ApprovedBy,
		ApprovedDate,
		EmployeeName,
		EmployeeId,
		BaseDate,
		DeleteJob,
		Job,
		Operation,
		Source,
		StartTerminal,
		StopTerminal,
		Location,
		Department,
		Quantity,
		Scrap,
		Mode,
		OperComplete,
		Multiplier,
		OrigStart,
		OrigStop,
		Start,
		Stop,
		StraightTotal,
		StraightPaid,
		StraightUnpaid,
		StraightBreakTotal,
		StraightBreakPaid,
		StraightBreakUnpaid,
		ProratedTotal,
		ProratedPaid,
		ProratedUnpaid,
		ProratedBreakTotal,
		ProratedBreakPaid,
		ProratedBreakUnpaid,
		NoteJob,
		BasePayRate,
		BasePayRateAverage,

		Hidden_BaseDate,
		Hidden_EmpId,
		Hidden_JobSess_Id,
		MaxColumns
	}

	/// <summary>
	/// Adds AssemblySeq and LocationGroup to the g_enm_frmJobChangeHistory list, so MaxColumns is
	/// 44. Job is 8 in both, but Source is 11 here against 10 there, and every column after it is
	/// offset too.
	/// </summary>
	public enum g_enm_frmEpJobChangeHistory
	{
		ChangedBy,
		ChangedDate,
		ApprovedBy,
		ApprovedDate,
		EmployeeName,
		EmployeeId,
		BaseDate,
		DeleteJob,
		Job,
		Operation,
		AssemblySeq,
		Source,
		StartTerminal,
		StopTerminal,
		LocationGroup,
		Location,
		Department,
		Quantity,
		Scrap,
		Mode,
		OperComplete,
		Multiplier,
		OrigStart,
		OrigStop,
		Start,
		Stop,
		StraightTotal,
		StraightPaid,
		StraightUnpaid,
		StraightBreakTotal,
		StraightBreakPaid,
		StraightBreakUnpaid,
		ProratedTotal,
		ProratedPaid,
		ProratedUnpaid,
		ProratedBreakTotal,
		ProratedBreakPaid,
		ProratedBreakUnpaid,
		NoteJob,
		BasePayRate,
		BasePayRateAverage,

		Hidden_BaseDate,
		Hidden_EmpId,
		Hidden_JobSess_Id,
		MaxColumns
	}

	/// <summary>
	/// The first eight members, DEC through DEL, are 0 to 7; the spelled-out words that follow are
	/// 8 to 15, so each of the sixteen names has its own value and the two groups never overlap.
	/// </summary>
	public enum g_skillStatus {
		DEC,
        CPL,
        SCH,
        REQ,
        FLD,
        EXP,
        ABS,
        DEL,
        Declined,
        Deleted,
        Completed,
        Scheduled,
        Requested,
        Failed,
        Expired,
        Absent
    }
}
