/*
 * Holds one job session row for sqlite-net storage: ids for the employee, job, operation, location
 * and parent attendance session, start and stop times with a parallel burden start and stop, and a
 * set of hour amounts. Hour amounts are DateTime values measured from the static
 * baseDate_DateTime, so clearing one means setting it to that date, and each _TimeOnly getter
 * subtracts the base date's ticks to expose the amount alone. Assigning Start, and Stop while
 * allowJobSessionBurden is true, can copy the new time into BurdenStart or BurdenStop, depending
 * on Source, BurdenOverride and JobSess_Id at that moment, so the order in which properties are
 * set matters. The first ChangedDate assignment also fixes ChangedDateOriginal. Three reset
 * methods clear hour amounts, one of them also raising Changed, and RowFormatJob builds a text
 * summary of the row.
 */
using System;

namespace GalroTo.BusinessEntities
{
    [Serializable]
    public class beJobSession
    {
        /// <summary>
        /// Local key behind JobSess_Id, -1 until set; while it is negative, the Start setter copies
        /// into BurdenStart whenever Source is not BREAK_SPLIT, whatever BurdenOverride holds.
        /// </summary>
        private long jobSess_IdField;
        /// <summary>
        /// Matching row id in Elretix, kept apart from the local key and -1 until assigned.
        /// </summary>
        private long jobSess_IdElretixField;
        private string premiumIdField;
        private int budgetaryDepartmentField;
        private int scrapCodeField;
        private bool traceDataExistsField;
        private bool traceChangeField;
        private int ref_1Field;
        private bool ref_3Field;
        private int ref_2Field;
        private bool iTARField;
        private bool usesAverageBPRField;
        private decimal basePayRateAverageField;
        private bool basePayRateManualField;
        private bool manuallyProratedField;
        private bool isAutoInsertedJobField;
        private bool approveField;
        private bool offlineField;
        /// <summary>
        /// Link to the parent attendance session, locally and in Elretix; both start at -1.
        /// </summary>
        private long attSess_IdField;
        private long attSess_IdElretixField;
        /// <summary>
        /// An hour amount like those below; ResetHourValues_AllExceptHoursTotal clears it, while
        /// ResetHourValuesEffectingChangeStatus leaves it as it is.
        /// </summary>
        private System.DateTime proLocationHoursField;
        private bool isPaidField;
        /// <summary>
        /// Raised by callers and by ResetHourValuesEffectingChangeStatus; no code in this class
        /// sets it back to false, so clearing the flag is left to the caller.
        /// </summary>
        private bool changedField;
        /// <summary>
        /// Starts as -1 wrapped in a Nullable rather than null, so HasValue is already true on a
        /// new row and the value is -1.
        /// </summary>
        private Nullable<int> approvedByField;
        private Nullable<System.DateTime> approvedDateField;
        private System.DateTime autoBreakPaidField;
        private System.DateTime autoBreakTotalField;
        private System.DateTime autoBreakUnpaidField;
        private long autoLaborParentField;
        /// <summary>
        /// The session's own day, separate from the static baseDate_DateTime that serves as zero
        /// for hour amounts; a new row takes today's date at local midnight, and RowFormatJob
        /// prints it as the leading date.
        /// </summary>
        private System.DateTime baseDateField;
        private decimal basePayRateField;
        private int changedByField;
        private System.DateTime changedDateField;
        /// <summary>
        /// Not assigned in the constructor, so it holds DateTime.MinValue until the first
        /// ChangedDate assignment, which is how that setter tells its first call apart.
        /// </summary>
        private System.DateTime changedDateOriginalField;
        private int dept_IdField;
        private int emp_IdField;
        /// <summary>
        /// Hour amounts are stored as baseDate_DateTime plus the elapsed time: eight hours reads as
        /// the base date at 08:00, and zero is the base date itself.
        /// </summary>
        private System.DateTime hoursPaidField;
        private System.DateTime hoursTotalField;
        private System.DateTime hoursUnpaidField;
        private bool isActiveField;
        private bool isConfirmedField;
        private bool isPausedField;
        private long job_IdField;
        private long loc_IdField;
        private string modeField;
        /// <summary>
        /// Defaults to 1, unlike the -1 and 0 defaults of the other numeric fields.
        /// </summary>
        private decimal multiplierField;
        private int multiplierPayAcc_IdField;
        private string noteField;
        private long oper_IdField;
        private bool operCompleteField;
        private bool operComplete_ORIGField;
        private int operOutOfSeqEmp_IdField;
        private Nullable<System.DateTime> origStartField;
        private Nullable<System.DateTime> origStopField;
        private int oTC_RefField;
        private int payAcc_IdField;
        private System.DateTime proAutoBreakPaidField;
        private System.DateTime proAutoBreakTotalField;
        private System.DateTime proAutoBreakUnpaidField;
        private System.DateTime proHoursPaidField;
        private System.DateTime proHoursTotalField;
        private System.DateTime proHoursUnpaidField;

        /// <summary>
        /// Manual prorated amounts, kept apart from the pro fields above: none of the three reset
        /// methods touch them, so after construction they change only through their setters.
        /// </summary>
        private System.DateTime manualProAutoBreakPaidField;
        private System.DateTime manualProAutoBreakTotalField;
        private System.DateTime manualProAutoBreakUnpaidField;
        private System.DateTime manualProHoursPaidField;
        private System.DateTime manualProHoursTotalField;
        private System.DateTime manualProHoursUnpaidField;

        /// <summary>
        /// Null on a new row; Quantity_NotNull and Scrap_NotNull read Value and throw
        /// InvalidOperationException while the matching field is null.
        /// </summary>
        private Nullable<decimal> quantityField;
        private Nullable<decimal> scrapField;
        /// <summary>
        /// Defaults to "OTC". The value "BREAK_SPLIT" keeps the Start and Stop setters from writing
        /// the burden times, and that comparison is case-sensitive.
        /// </summary>
        private string sourceField;
        /// <summary>
        /// Not nullable, unlike stopField; a new row starts at midnight today, and Start_NotNull
        /// returns it without any check.
        /// </summary>
        private System.DateTime startField;
        private int startTerminalField;
        private Nullable<System.DateTime> stopField;
        private int stopTerminalField;
        private System.DateTime weekEndingDateField;
        private int totalAutoLaborField;
        /// <summary>
        /// Burden start and stop, written by the Start and Stop setters under the conditions there;
        /// burdenStart begins at the base date and burdenStop at null, and the Start setter's first
        /// condition treats the base date as not yet set.
        /// </summary>
        private System.DateTime burdenStartField;
        private Nullable<System.DateTime> burdenStopField;
        private bool burdenOverrideField;
        private decimal runField;
        private long costCategory_IdField;
        private string operationNameField;
        private string jobNameField;
        private bool updateNeededField;

        /// <summary>
        /// Gives ids -1, hour amounts the base date and most strings an empty value, then calls
        /// ResetHourValues. Every value goes straight to a field, not through a property, so the
        /// Start setter's burden copy and the ChangedDate setter's first-call capture do not run:
        /// BurdenStart stays at the base date and ChangedDateOriginal at DateTime.MinValue. Ref_1,
        /// Ref_2 and Ref_3 are not assigned and keep 0 and false.
        /// </summary>
        public beJobSession()
        {
            this.jobSess_IdField = -1;
            this.approvedByField = new Nullable<int>(-1);
            this.approvedDateField = default(Nullable<System.DateTime>);
            this.attSess_IdField = -1;
            this.attSess_IdElretixField = -1;
            // Static field initializers run before the first instance is built, so
            // baseDate_DateTime already holds its value here even though it is declared after the
            // constructor.
            this.autoBreakPaidField = baseDate_DateTime;
            this.autoBreakTotalField = baseDate_DateTime;
            this.autoBreakUnpaidField = baseDate_DateTime;
            this.autoLaborParentField = -1;
            // DateTime.Today is local midnight of the current day; startField below gets the same
            // value, while changedDateField takes DateTime.Now with its time of day.
            this.baseDateField = DateTime.Today;
            this.basePayRateField = default(decimal);
            this.changedByField = -1;
            this.changedDateField = DateTime.Now;
            this.dept_IdField = -1;
            this.emp_IdField = -1;
            this.hoursPaidField = baseDate_DateTime;
            this.hoursTotalField = baseDate_DateTime;
            this.hoursUnpaidField = baseDate_DateTime;
            this.isActiveField = true;
            this.isConfirmedField = true;
            this.isPaidField = true;
            this.isPausedField = false;
            this.job_IdField = -1;
            this.loc_IdField = -1;
            this.modeField = string.Empty;
            this.multiplierField = 1;
            this.multiplierPayAcc_IdField = -1;
            this.noteField = string.Empty;
            this.offlineField = false;
            this.oper_IdField = -1;
            this.operCompleteField = false;
            this.operOutOfSeqEmp_IdField = -1;
            this.origStartField = default(Nullable<System.DateTime>);
            this.origStopField = default(Nullable<System.DateTime>);
            this.oTC_RefField = -1;
            this.payAcc_IdField = -1;
            this.proAutoBreakPaidField = baseDate_DateTime;
            this.proAutoBreakTotalField = baseDate_DateTime;
            this.proAutoBreakUnpaidField = baseDate_DateTime;
            this.proHoursPaidField = baseDate_DateTime;
            this.proHoursTotalField = baseDate_DateTime;
            this.proLocationHoursField = baseDate_DateTime;
            this.proHoursUnpaidField = baseDate_DateTime;
            this.manualProAutoBreakPaidField = baseDate_DateTime;
            this.manualProAutoBreakTotalField = baseDate_DateTime;
            this.manualProAutoBreakUnpaidField = baseDate_DateTime;
            this.manualProHoursPaidField = baseDate_DateTime;
            this.manualProHoursTotalField = baseDate_DateTime;
            this.manualProHoursUnpaidField = baseDate_DateTime;
            this.manuallyProratedField = false;
            this.quantityField = default(Nullable<decimal>);
            this.scrapField = default(Nullable<decimal>);
            this.sourceField = "OTC";
            this.startField = DateTime.Today;
            this.startTerminalField = -1;
            this.stopField = default(Nullable<System.DateTime>);
            this.stopTerminalField = -1;
            this.weekEndingDateField = baseDate_DateTime;
            this.usesAverageBPRField = false;
            this.basePayRateAverageField = default(decimal);
            this.basePayRateManualField = false;
            this.iTARField = false;
            this.runField = default(decimal);
            this.costCategory_IdField = -1;
            this.traceChangeField = false;
            this.traceDataExistsField = false;
            this.scrapCodeField = -1;
            this.burdenStartField = baseDate_DateTime;
            this.burdenStopField = default(Nullable<System.DateTime>);
            this.burdenOverrideField = false;
            this.budgetaryDepartmentField = -1;
            this.premiumIdField = string.Empty;
            this.changedField = false;
            this.approveField = false;
            this.totalAutoLaborField = 0;
            this.operComplete_ORIGField = false;
            this.isAutoInsertedJobField = false;
            this.operationNameField = string.Empty;
            this.jobNameField = string.Empty;
            this.jobSess_IdElretixField = -1;
            this.updateNeededField = false;
            // Sets every non-manual hour amount, hoursTotal included, to the base date a second
            // time; the manualPro fields keep the values assigned above.
            ResetHourValues();
        }

        /// <summary>
        /// Zero point for all hour amounts in every instance. It is public, static and writable, so
        /// assigning it changes what the reset methods write and what the _TimeOnly getters
        /// subtract for all rows, including rows cleared under the old value.
        /// </summary>
        public static System.DateTime baseDate_DateTime = new System.DateTime(1900, 1, 1);

        /// <summary>
        /// No code in this class changes these two flags. With allowJobSessionBurden false, the
        /// Stop setter never copies into BurdenStop and the Start setter's first condition never
        /// holds; with alwaysProrateLocations true, the Start setter's third condition reduces to
        /// BurdenOverride being false.
        /// </summary>
        private static bool allowJobSessionBurden = false;
        private static bool alwaysProrateLocations = true;

        /// <summary>
        /// sqlite-net maps this as the auto-incrementing primary key of the table.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public long JobSess_Id
        {
            get
            {
                return this.jobSess_IdField;
            }
            set
            {
                this.jobSess_IdField = value;
            }
        }

        public long JobSess_IdElretix
        {
            get
            {
                return this.jobSess_IdElretixField;
            }
            set
            {
                this.jobSess_IdElretixField = value;
            }
        }

        public string PremiumId
        {
            get
            {
                return this.premiumIdField;
            }
            set
            {
                this.premiumIdField = value;
            }
        }

        public int BudgetaryDepartment
        {
            get
            {
                return this.budgetaryDepartmentField;
            }
            set
            {
                this.budgetaryDepartmentField = value;
            }
        }

        public int ScrapCode
        {
            get
            {
                return this.scrapCodeField;
            }
            set
            {
                this.scrapCodeField = value;
            }
        }

        public bool TraceDataExists
        {
            get
            {
                return this.traceDataExistsField;
            }
            set
            {
                this.traceDataExistsField = value;
            }
        }

        public bool TraceChange
        {
            get
            {
                return this.traceChangeField;
            }
            set
            {
                this.traceChangeField = value;
            }
        }

        public int Ref_1
        {
            get
            {
                return this.ref_1Field;
            }
            set
            {
                this.ref_1Field = value;
            }
        }

        public bool Ref_3
        {
            get
            {
                return this.ref_3Field;
            }
            set
            {
                this.ref_3Field = value;
            }
        }

        public int Ref_2
        {
            get
            {
                return this.ref_2Field;
            }
            set
            {
                this.ref_2Field = value;
            }
        }

        public bool ITAR
        {
            get
            {
                return this.iTARField;
            }
            set
            {
                this.iTARField = value;
            }
        }

        public bool UsesAverageBPR
        {
            get
            {
                return this.usesAverageBPRField;
            }
            set
            {
                this.usesAverageBPRField = value;
            }
        }

        public decimal BasePayRateAverage
        {
            get
            {
                return this.basePayRateAverageField;
            }
            set
            {
                this.basePayRateAverageField = value;
            }
        }

        public bool BasePayRateManual
        {
            get
            {
                return this.basePayRateManualField;
            }
            set
            {
                this.basePayRateManualField = value;
            }
        }

        public bool ManuallyProrated
        {
            get
            {
                return this.manuallyProratedField;
            }
            set
            {
                this.manuallyProratedField = value;
            }
        }

        public bool IsAutoInsertedJob
        {
            get
            {
                return this.isAutoInsertedJobField;
            }
            set
            {
                this.isAutoInsertedJobField = value;
            }
        }

        public bool Approve
        {
            get
            {
                return this.approveField;
            }
            set
            {
                this.approveField = value;
            }
        }

        public bool Offline
        {
            get
            {
                return this.offlineField;
            }
            set
            {
                this.offlineField = value;
            }
        }

        public long AttSess_Id
        {
            get
            {
                return this.attSess_IdField;
            }
            set
            {
                this.attSess_IdField = value;
            }
        }

        public long AttSess_IdElretix
        {
            get
            {
                return this.attSess_IdElretixField;
            }
            set
            {
                this.attSess_IdElretixField = value;
            }
        }

        public System.DateTime ProLocationHours
        {
            get
            {
                return this.proLocationHoursField;
            }
            set
            {
                this.proLocationHoursField = value;
            }
        }

        public bool IsPaid
        {
            get
            {
                return this.isPaidField;
            }
            set
            {
                this.isPaidField = value;
            }
        }

        public bool Changed
        {
            get
            {
                return this.changedField;
            }
            set
            {
                this.changedField = value;
            }
        }

        public Nullable<int> ApprovedBy
        {
            get
            {
                return this.approvedByField;
            }
            set
            {
                this.approvedByField = value;
            }
        }

        public Nullable<System.DateTime> ApprovedDate
        {
            get
            {
                return this.approvedDateField;
            }
            set
            {
                this.approvedDateField = value;
            }
        }

        public System.DateTime AutoBreakPaid
        {
            get
            {
                return this.autoBreakPaidField;
            }
            set
            {
                this.autoBreakPaidField = value;
            }
        }

        /// <summary>
        /// Subtracts the base date's ticks so the amount is counted from DateTime.MinValue: a field
        /// holding the base date plus 30 minutes returns DateTime.MinValue plus 30 minutes, whose
        /// TimeOfDay is 00:30. A field earlier than the base date gives negative ticks, and the
        /// DateTime constructor then throws ArgumentOutOfRangeException.
        /// </summary>
        public System.DateTime AutoBreakPaid_TimeOnly
        {
            get
            {
                return new System.DateTime(autoBreakPaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime AutoBreakTotal
        {
            get
            {
                return this.autoBreakTotalField;
            }
            set
            {
                this.autoBreakTotalField = value;
            }
        }

        /// <summary>
        /// Same tick subtraction as AutoBreakPaid_TimeOnly, applied to autoBreakTotalField.
        /// </summary>
        public System.DateTime AutoBreakTotal_TimeOnly
        {
            get
            {
                return new System.DateTime(autoBreakTotalField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime AutoBreakUnpaid
        {
            get
            {
                return this.autoBreakUnpaidField;
            }
            set
            {
                this.autoBreakUnpaidField = value;
            }
        }

        public long AutoLaborParent
        {
            get
            {
                return this.autoLaborParentField;
            }
            set
            {
                this.autoLaborParentField = value;
            }
        }

        /// <summary>
        /// Same subtraction for the unpaid auto break; a cleared field returns DateTime.MinValue.
        /// </summary>
        public System.DateTime AutoBreakUnpaid_TimeOnly
        {
            get
            {
                return new System.DateTime(autoBreakUnpaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime BaseDate
        {
            get
            {
                return this.baseDateField;
            }
            set
            {
                this.baseDateField = value;
            }
        }

        public decimal BasePayRate
        {
            get
            {
                return this.basePayRateField;
            }
            set
            {
                this.basePayRateField = value;
            }
        }

        public int ChangedBy
        {
            get
            {
                return this.changedByField;
            }
            set
            {
                this.changedByField = value;
            }
        }

        /// <summary>
        /// Each assignment stores the value, and the first one after construction also copies it
        /// into ChangedDateOriginal because that field still holds DateTime.MinValue. Setting 09:00
        /// and then 10:00 leaves ChangedDate at 10:00 and ChangedDateOriginal at 09:00. Assigning
        /// DateTime.MinValue itself keeps the capture open for the next call.
        /// </summary>
        public System.DateTime ChangedDate
        {
            get
            {
                return this.changedDateField;
            }
            set
            {
                this.changedDateField = value;

                //only set this once and never again
                if (changedDateOriginalField == new DateTime(1, 1, 1))
                {
                    changedDateOriginalField = value;
                }
            }
        }

        /// <summary>
        /// Writable directly, so a caller can replace the value captured by the ChangedDate setter,
        /// or put DateTime.MinValue back to let the next ChangedDate assignment capture again.
        /// </summary>
        public System.DateTime ChangedDateOriginal
        {
            get
            {
                return this.changedDateOriginalField;
            }
            set
            {
                this.changedDateOriginalField = value;
            }
        }

        public int Dept_Id
        {
            get
            {
                return this.dept_IdField;
            }
            set
            {
                this.dept_IdField = value;
            }
        }

        public int Emp_Id
        {
            get
            {
                return this.emp_IdField;
            }
            set
            {
                this.emp_IdField = value;
            }
        }

        public System.DateTime HoursPaid
        {
            get
            {
                return this.hoursPaidField;
            }
            set
            {
                this.hoursPaidField = value;
            }
        }

        public System.DateTime HoursTotal
        {
            get
            {
                return this.hoursTotalField;
            }
            set
            {
                this.hoursTotalField = value;
            }
        }

        public System.DateTime HoursUnpaid
        {
            get
            {
                return this.hoursUnpaidField;
            }
            set
            {
                this.hoursUnpaidField = value;
            }
        }

        /// <summary>
        /// Reads hoursUnpaidField the same way; a field cleared by any reset method gives
        /// DateTime.MinValue, a zero amount.
        /// </summary>
        public System.DateTime HoursUnpaid_TimeOnly
        {
            get
            {
                return new System.DateTime(hoursUnpaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public bool IsActive
        {
            get
            {
                return this.isActiveField;
            }
            set
            {
                this.isActiveField = value;
            }
        }

        public bool IsConfirmed
        {
            get
            {
                return this.isConfirmedField;
            }
            set
            {
                this.isConfirmedField = value;
            }
        }

        public bool IsPaused
        {
            get
            {
                return this.isPausedField;
            }
            set
            {
                this.isPausedField = value;
            }
        }

        public long Job_Id
        {
            get
            {
                return this.job_IdField;
            }
            set
            {
                this.job_IdField = value;
            }
        }

        public long Loc_Id
        {
            get
            {
                return this.loc_IdField;
            }
            set
            {
                this.loc_IdField = value;
            }
        }

        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        public decimal Multiplier
        {
            get
            {
                return this.multiplierField;
            }
            set
            {
                this.multiplierField = value;
            }
        }

        public int MultiplierPayAcc_Id
        {
            get
            {
                return this.multiplierPayAcc_IdField;
            }
            set
            {
                this.multiplierPayAcc_IdField = value;
            }
        }

        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }

        public long Oper_Id
        {
            get
            {
                return this.oper_IdField;
            }
            set
            {
                this.oper_IdField = value;
            }
        }

        public bool OperComplete
        {
            get
            {
                return this.operCompleteField;
            }
            set
            {
                this.operCompleteField = value;
            }
        }

        public bool OperComplete_ORIG
        {
            get
            {
                return this.operComplete_ORIGField;
            }
            set
            {
                this.operComplete_ORIGField = value;
            }
        }

        public int OperOutOfSeqEmp_Id
        {
            get
            {
                return this.operOutOfSeqEmp_IdField;
            }
            set
            {
                this.operOutOfSeqEmp_IdField = value;
            }
        }

        public Nullable<System.DateTime> OrigStart
        {
            get
            {
                return this.origStartField;
            }
            set
            {
                this.origStartField = value;
            }
        }

        public Nullable<System.DateTime> OrigStop
        {
            get
            {
                return this.origStopField;
            }
            set
            {
                this.origStopField = value;
            }
        }

        public int OTC_Ref
        {
            get
            {
                return this.oTC_RefField;
            }
            set
            {
                this.oTC_RefField = value;
            }
        }

        public int PayAcc_Id
        {
            get
            {
                return this.payAcc_IdField;
            }
            set
            {
                this.payAcc_IdField = value;
            }
        }

        public System.DateTime ProAutoBreakPaid
        {
            get
            {
                return this.proAutoBreakPaidField;
            }
            set
            {
                this.proAutoBreakPaidField = value;
            }
        }

        public System.DateTime ProAutoBreakTotal
        {
            get
            {
                return this.proAutoBreakTotalField;
            }
            set
            {
                this.proAutoBreakTotalField = value;
            }
        }

        public System.DateTime ProAutoBreakUnpaid
        {
            get
            {
                return this.proAutoBreakUnpaidField;
            }
            set
            {
                this.proAutoBreakUnpaidField = value;
            }
        }

        /// <summary>
        /// Same subtraction for the prorated unpaid auto break.
        /// </summary>
        public System.DateTime ProAutoBreakUnpaid_TimeOnly
        {
            get
            {
                return new System.DateTime(proAutoBreakUnpaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ProHoursPaid
        {
            get
            {
                return this.proHoursPaidField;
            }
            set
            {
                this.proHoursPaidField = value;
            }
        }

        /// <summary>
        /// Reads proHoursPaidField as an amount counted from DateTime.MinValue.
        /// </summary>
        public System.DateTime ProHoursPaid_TimeOnly
        {
            get
            {
                return new System.DateTime(proHoursPaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ProHoursTotal
        {
            get
            {
                return this.proHoursTotalField;
            }
            set
            {
                this.proHoursTotalField = value;
            }
        }

        /// <summary>
        /// Amounts of a day or more spill into the date part: 26 hours returns DateTime.MinValue
        /// plus one day and two hours, so TimeOfDay alone shows 02:00 and Day is 2.
        /// </summary>
        public System.DateTime ProHoursTotal_TimeOnly
        {
            get
            {
                return new System.DateTime(proHoursTotalField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ProHoursUnpaid
        {
            get
            {
                return this.proHoursUnpaidField;
            }
            set
            {
                this.proHoursUnpaidField = value;
            }
        }

        /// <summary>
        /// Same subtraction for proHoursUnpaidField.
        /// </summary>
        public System.DateTime ProHoursUnpaid_TimeOnly
        {
            get
            {
                return new System.DateTime(proHoursUnpaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ManualProAutoBreakPaid
        {
            get
            {
                return this.manualProAutoBreakPaidField;
            }
            set
            {
                this.manualProAutoBreakPaidField = value;
            }
        }

        public System.DateTime ManualProAutoBreakTotal
        {
            get
            {
                return this.manualProAutoBreakTotalField;
            }
            set
            {
                this.manualProAutoBreakTotalField = value;
            }
        }

        public System.DateTime ManualProAutoBreakUnpaid
        {
            get
            {
                return this.manualProAutoBreakUnpaidField;
            }
            set
            {
                this.manualProAutoBreakUnpaidField = value;
            }
        }

        /// <summary>
        /// Same subtraction for the manual amounts; since no reset method clears them, the result
        /// reflects the last assignment or, on a new row, zero.
        /// </summary>
        public System.DateTime ManualProAutoBreakUnpaid_TimeOnly
        {
            get
            {
                return new System.DateTime(manualProAutoBreakUnpaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ManualProHoursPaid
        {
            get
            {
                return this.manualProHoursPaidField;
            }
            set
            {
                this.manualProHoursPaidField = value;
            }
        }

        /// <summary>
        /// Reads manualProHoursPaidField as an amount counted from DateTime.MinValue.
        /// </summary>
        public System.DateTime ManualProHoursPaid_TimeOnly
        {
            get
            {
                return new System.DateTime(manualProHoursPaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ManualProHoursTotal
        {
            get
            {
                return this.manualProHoursTotalField;
            }
            set
            {
                this.manualProHoursTotalField = value;
            }
        }

        /// <summary>
        /// Same subtraction for the manual total; the wrap past 24 hours shown at
        /// ProHoursTotal_TimeOnly applies here too.
        /// </summary>
        public System.DateTime ManualProHoursTotal_TimeOnly
        {
            get
            {
                return new System.DateTime(manualProHoursTotalField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public System.DateTime ManualProHoursUnpaid
        {
            get
            {
                return this.manualProHoursUnpaidField;
            }
            set
            {
                this.manualProHoursUnpaidField = value;
            }
        }

        /// <summary>
        /// Same subtraction for manualProHoursUnpaidField.
        /// </summary>
        public System.DateTime ManualProHoursUnpaid_TimeOnly
        {
            get
            {
                return new System.DateTime(manualProHoursUnpaidField.Ticks - baseDate_DateTime.Ticks);
            }
        }

        public Nullable<decimal> Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
            }
        }

        public decimal Quantity_NotNull
        {
            get
            {
                return this.quantityField.Value;
            }
        }

        public Nullable<decimal> Scrap
        {
            get
            {
                return this.scrapField;
            }
            set
            {
                this.scrapField = value;
            }
        }

        public decimal Scrap_NotNull
        {
            get
            {
                return this.scrapField.Value;
            }
        }

        /// <summary>
        /// Start and Stop read Source at the moment they are assigned; changing Source afterwards
        /// does not undo burden times already copied.
        /// </summary>
        public string Source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        public System.DateTime Start
        {
            get
            {
                return this.startField;
            }
            set
            {
                this.startField = value;

                // && binds tighter than ||, so this is three alternatives, each also needing
                // Source other than "BREAK_SPLIT": burden enabled with BurdenStart still at the
                // base date, a negative JobSess_Id, or location prorating on with BurdenOverride
                // false. With the flags as initialized, BurdenStart follows every new Start unless
                // Source is BREAK_SPLIT, or BurdenOverride is true with JobSess_Id at zero or
                // above. Because Source, BurdenOverride and JobSess_Id are read now, assigning
                // them after Start has no effect on this copy.
                if (allowJobSessionBurden && BurdenStart == baseDate_DateTime && Source != "BREAK_SPLIT" ||
                    JobSess_Id < 0 && Source != "BREAK_SPLIT" ||
                    alwaysProrateLocations && !BurdenOverride && Source != "BREAK_SPLIT")
                {
                    BurdenStart = startField;
                }
            }
        }

        /// <summary>
        /// Returns startField with no check; Start can never be null, so unlike Stop_NotNull this
        /// cannot throw.
        /// </summary>
        public System.DateTime Start_NotNull
        {
            get
            {
                return this.startField;
            }
        }

        public int StartTerminal
        {
            get
            {
                return this.startTerminalField;
            }
            set
            {
                this.startTerminalField = value;
            }
        }

        public Nullable<System.DateTime> Stop
        {
            get
            {
                return this.stopField;
            }
            set
            {
                this.stopField = value;

                // The block runs only while allowJobSessionBurden is true. Its conditions mirror
                // those in Start, with BurdenStop lacking a value in place of BurdenStart at the
                // base date; when one holds, BurdenStop takes the new Stop, null included.
                if (allowJobSessionBurden)
                {
                    if (!BurdenStop.HasValue && Source != "BREAK_SPLIT" ||
                        JobSess_Id < 0 && Source != "BREAK_SPLIT" ||
                        alwaysProrateLocations && !BurdenOverride && Source != "BREAK_SPLIT")
                    {
                        BurdenStop = stopField;
                    }
                }
            }
        }

        /// <summary>
        /// Throws InvalidOperationException while Stop is null.
        /// </summary>
        public System.DateTime Stop_NotNull
        {
            get
            {
                return this.stopField.Value;
            }
        }

        public int StopTerminal
        {
            get
            {
                return this.stopTerminalField;
            }
            set
            {
                this.stopTerminalField = value;
            }
        }

        public System.DateTime WeekEndingDate
        {
            get
            {
                return this.weekEndingDateField;
            }
            set
            {
                this.weekEndingDateField = value;
            }
        }

        public int TotalAutoLabor
        {
            get
            {
                return this.totalAutoLaborField;
            }
            set
            {
                this.totalAutoLaborField = value;
            }
        }


        /// <summary>
        /// Setting this directly skips the Start setter's conditions, but a later Start assignment
        /// can overwrite it again when one of them holds.
        /// </summary>
        public System.DateTime BurdenStart
        {
            get
            {
                return this.burdenStartField;
            }
            set
            {
                this.burdenStartField = value;
            }
        }

        public System.DateTime BurdenStart_NotNull
        {
            get
            {
                return this.burdenStartField;
            }
        }

        public Nullable<System.DateTime> BurdenStop
        {
            get
            {
                return this.burdenStopField;
            }
            set
            {
                this.burdenStopField = value;
            }
        }

        /// <summary>
        /// Throws InvalidOperationException while BurdenStop is null, which is the state of a new
        /// row.
        /// </summary>
        public System.DateTime BurdenStop_NotNull
        {
            get
            {
                return this.burdenStopField.Value;
            }
        }

        /// <summary>
        /// Read by the Start and Stop setters when they run, so it must already be true before
        /// Start or Stop is assigned if the burden times are to be kept; a negative JobSess_Id
        /// still leads the Start setter to copy.
        /// </summary>
        public bool BurdenOverride
        {
            get
            {
                return this.burdenOverrideField;
            }
            set
            {
                this.burdenOverrideField = value;
            }
        }

        /// <summary>
        /// Clears everything ResetHourValues_AllExceptHoursTotal does and then hoursTotal, without
        /// touching Changed; ResetHourValuesEffectingChangeStatus is the variant that records the
        /// clear in Changed.
        /// </summary>
        public void ResetHourValues()
        {
            ResetHourValues_AllExceptHoursTotal();
            this.hoursTotalField = baseDate_DateTime;
        }

        /// <summary>
        /// Puts twelve hour amounts, proLocationHours included, back at the base date while
        /// hoursTotal keeps its value; the manual amounts are left alone and Changed is not
        /// touched.
        /// </summary>
        public void ResetHourValues_AllExceptHoursTotal()
        {
            this.autoBreakPaidField = baseDate_DateTime;
            this.autoBreakTotalField = baseDate_DateTime;
            this.autoBreakUnpaidField = baseDate_DateTime;
            this.hoursPaidField = baseDate_DateTime;
            this.hoursUnpaidField = baseDate_DateTime;
            this.proHoursPaidField = baseDate_DateTime;
            this.proHoursTotalField = baseDate_DateTime;
            this.proHoursUnpaidField = baseDate_DateTime;
            this.proLocationHoursField = baseDate_DateTime;
            this.proAutoBreakPaidField = baseDate_DateTime;
            this.proAutoBreakTotalField = baseDate_DateTime;
            this.proAutoBreakUnpaidField = baseDate_DateTime;
        }

        /// <summary>
        /// Clears twelve amounts: the three auto break, three hours, three prorated auto break and
        /// three prorated hours fields, hoursTotal among them but not proLocationHours or the
        /// manual ones. Each field is compared with the base date before it is cleared, so Changed
        /// becomes true if any held an amount; it is never set back to false. Example: only
        /// hoursPaid holds two hours, so the fourth check raises Changed and the later checks are
        /// skipped by !Changed.
        /// </summary>
        public void ResetHourValuesEffectingChangeStatus()
        {
            // The check has to come before the assignment; once the field is reset, the comparison
            // can no longer see that it held an amount.
            if (autoBreakPaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            autoBreakPaidField = baseDate_DateTime;

            if (autoBreakTotalField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            autoBreakTotalField = baseDate_DateTime;

            if (autoBreakUnpaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            autoBreakUnpaidField = baseDate_DateTime;

            if (hoursPaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            hoursPaidField = baseDate_DateTime;

            if (hoursTotalField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            hoursTotalField = baseDate_DateTime;

            if (hoursUnpaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            hoursUnpaidField = baseDate_DateTime;

            if (proAutoBreakPaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            proAutoBreakPaidField = baseDate_DateTime;

            if (proAutoBreakTotalField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            proAutoBreakTotalField = baseDate_DateTime;

            if (proAutoBreakUnpaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            proAutoBreakUnpaidField = baseDate_DateTime;

            if (proHoursPaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            proHoursPaidField = baseDate_DateTime;

            if (proHoursTotalField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            proHoursTotalField = baseDate_DateTime;

            if (proHoursUnpaidField != baseDate_DateTime && !Changed)
            {
                Changed = true;
            }
            proHoursUnpaidField = baseDate_DateTime;
        }

        public decimal Run
        {
            get
            {
                return this.runField;
            }
            set
            {
                this.runField = value;
            }
        }

        public long CostCategory_Id
        {
            get
            {
                return this.costCategory_IdField;
            }
            set
            {
                this.costCategory_IdField = value;
            }
        }

        public string OperationName
        {
            get
            {
                return this.operationNameField;
            }
            set
            {
                this.operationNameField = value;
            }
        }

        public string JobName
        {
            get
            {
                return this.jobNameField;
            }
            set
            {
                this.jobNameField = value;
            }
        }

        public bool UpdateNeeded
        {
            get
            {
                return this.updateNeededField;
            }
            set
            {
                this.updateNeededField = value;
            }
        }

        /// <summary>
        /// Joins the day, start and stop times, job name on its own line, operation, quantity and
        /// note into one string. With JobName "Weld", no operation, Quantity 5 and an empty Note,
        /// the part after the times is a newline, then "[Weld] Qty: [5] ".
        /// </summary>
        public string RowFormatJob
        {
            get
            {
                // The space after each colon is part of the custom format string and is printed,
                // so the text starts with a space. hh:mm tt gives a 12-hour clock such as 04:30
                // PM, and a null Stop formats as an empty string, leaving the line ending in " -
                // ".
                string formatedValue = string.Format("{0: MM/dd/yyyy} {1: hh:mm tt} - {2: hh:mm tt}", BaseDate, Start, Stop);

                // When there is no job name, nothing is appended.
                formatedValue = string.IsNullOrEmpty(JobName)
                    ? formatedValue
                    : formatedValue + string.Format("\n[{0}]", JobName);

                // The operation goes on the job name's line, or right after the times when there
                // is no job name, padded with a space on each side.
                formatedValue = string.IsNullOrEmpty(OperationName)
                    ? formatedValue
                    : formatedValue + string.Format(" [{0}] ", OperationName);

                // Added even when Quantity is null, which prints as "Qty: [] ".
                formatedValue += string.Format(" Qty: [{0}] ", Quantity);

                // IsNullOrEmpty covers both a null Note and the empty string set by the
                // constructor; the note, when present, comes last.
                formatedValue = string.IsNullOrEmpty(Note)
                    ? formatedValue
                    : formatedValue + string.Format(" [{0}] ", Note);

                return formatedValue;
            }
        }
    }
}
