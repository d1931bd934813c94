/*
 * Holds one attendance session row for the local SQLite store, mapped by sqlite-net with
 * AttSess_Id as the auto-increment primary key. Break durations and totals are kept as DateTime
 * values counted from a fixed 1900 base date. The _TimeOnly properties subtract that base to give
 * the bare duration. The constructor fills ids and references with -1 and times with the base
 * date, and leaves ClockOut null, so a new instance has no clock-out. RowFormat turns a
 * clocked-out session into one display line.
 */
using System;

using SQLite;

namespace GalroTo.BusinessEntities
{
    public class beAttendanceSession
    {
        #region Propreties

        /// <summary>
        /// Starts at -1 before the row is stored.
        /// </summary>
        private long attSess_IdField;
        
        /// <summary>
        /// Kept apart from the local key AttSess_Id; also -1 by default.
        /// </summary>
        private long attSess_IdElretixField;

        private bool offlineField;

        private bool changedField;

        /// <summary>
        /// Both approval fields start null; null means unset.
        /// </summary>
        private Nullable<int> approvedByField;

        private Nullable<System.DateTime> approvedDateField;

        private long log_IdField;

        /// <summary>
        /// Break values are the base date plus the break length, e.g. a 30-minute paid break is
        /// 00:30 on the base date.
        /// </summary>
        private System.DateTime autoBreakPaidField;

        private System.DateTime autoBreakTotalField;

        private System.DateTime autoBreakUnpaidField;

        /// <summary>
        /// Shared 1900 anchor for the duration-like DateTime fields; the _TimeOnly getters subtract
        /// its ticks.
        /// </summary>
        public static System.DateTime baseDate_DateTime = new System.DateTime(1900, 1, 1);
        
        private System.DateTime baseDateField;

        private int changedByField;

        private System.DateTime changedDateField;

        private System.DateTime clockInField;

        private long clockInRefField;

        private int clockInTerminalField;

        /// <summary>
        /// Null means no clock-out has been recorded. ClockOut_NotNull and RowFormat read its Value
        /// and throw InvalidOperationException while it is null.
        /// </summary>
        private Nullable<System.DateTime> clockOutField;

        private int clockOutTerminalField;

        private long clockOutRefField;

        private int dept_IdField;

        private int emp_IdField;

        /// <summary>
        /// EmployeeId, FirstName and FamilyName are not set by the constructor and stay null until
        /// assigned.
        /// </summary>
        private string employeeIdField;

        private string firstNameField;

        private string familyNameField;

        private System.DateTime hoursTotalField;

        private bool isActiveField;

        private bool isConfirmedField;

        private string noteField;

        /// <summary>
        /// Unlike ClockOut, these start at the base date rather than null, so their _NotNull
        /// getters work on a new instance.
        /// </summary>
        private Nullable<System.DateTime> origClockInField;
                
        private Nullable<System.DateTime> origClockOutField;

        private int oTC_RefField;

        private string sourceField;

        private bool recordUpdatedField;

        private System.DateTime weekEndingDateField;

        private bool updateNeededField;

        #endregion

        #region Class Constructors

        public beAttendanceSession()
        {
            attSess_IdField = -1;
            changedField = false;
            approvedByField = null;
            approvedDateField = null;
            log_IdField = -1;
            autoBreakPaidField = baseDate_DateTime;
            autoBreakTotalField = baseDate_DateTime;
            autoBreakUnpaidField = baseDate_DateTime;
            // A new session's base date is today at midnight, and ChangedDate is the moment of
            // construction.
            baseDateField = DateTime.Today;
            changedByField = -1;
            changedDateField = DateTime.Now;
            clockInField = baseDate_DateTime;
            clockInRefField = -1;
            clockInTerminalField = -1;
            clockOutField = null;
            clockOutTerminalField = -1;
            clockOutRefField = -1;
            dept_IdField = -1;
            emp_IdField = -1;
            hoursTotalField = baseDate_DateTime;
            isActiveField = true;
            isConfirmedField = false;
            noteField = string.Empty;
            offlineField = false;
            origClockInField = baseDate_DateTime;
            origClockOutField = baseDate_DateTime;
            oTC_RefField = -1;
            // New sessions are tagged with source "KB_APP".
            sourceField = "KB_APP";
            recordUpdatedField = false;
            weekEndingDateField = baseDate_DateTime;
            attSess_IdElretixField = -1;
            updateNeededField = false;
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// sqlite-net maps this as the auto-increment primary key.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public long AttSess_Id
        {
            get { return this.attSess_IdField; }
            set { this.attSess_IdField = value; }
        }
        
        public long AttSess_IdElretix
        {
            get { return this.attSess_IdElretixField; }
            set { this.attSess_IdElretixField = value; }
        }
        
        public bool Offline
        {
            get { return this.offlineField; }
            set { this.offlineField = value; }
        }

        public bool Changed
        {
            get { return this.changedField; }
            set { this.changedField = value; }
        }

        public Nullable<int> ApprovedBy
        {
            get { return this.approvedByField; }
            set { this.approvedByField = value; }
        }

        public Nullable<System.DateTime> ApprovedDate
        {
            get { return this.approvedDateField; }
            set { this.approvedDateField = value; }
        }

        public long Log_Id
        {
            get { return this.log_IdField; }
            set { this.log_IdField = value; }
        }

        public System.DateTime AutoBreakPaid
        {
            get { return this.autoBreakPaidField; }
            set { this.autoBreakPaidField = value; }
        }

        /// <summary>
        /// Returns the stored value minus the base date as a DateTime on DateTime.MinValue's day.
        /// For example, the base date at 00:45 gives a value whose Ticks equal 45 minutes. A stored
        /// value earlier than the base date gives negative ticks, and the DateTime constructor
        /// throws ArgumentOutOfRangeException.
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
            get { return this.autoBreakTotalField; }
            set { this.autoBreakTotalField = value; }
        }

        /// <summary>
        /// Same subtraction as AutoBreakPaid_TimeOnly, applied to the total break.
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
            get { return this.autoBreakUnpaidField; }
            set { this.autoBreakUnpaidField = value; }
        }

        /// <summary>
        /// Same subtraction, applied to the unpaid break.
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
            get { return this.baseDateField; }
            set { this.baseDateField = value; }
        }

        public int ChangedBy
        {
            get { return this.changedByField; }
            set { this.changedByField = value; }
        }

        public System.DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; }
        }

        public System.DateTime ClockIn
        {
            get { return this.clockInField; }
            set { this.clockInField = value; }
        }

        public long ClockInRef
        {
            get { return this.clockInRefField; }
            set { this.clockInRefField = value; }
        }

        public int ClockInTerminal
        {
            get { return this.clockInTerminalField; }
            set { this.clockInTerminalField = value; }
        }

        public Nullable<System.DateTime> ClockOut
        {
            get { return this.clockOutField; }
            set { this.clockOutField = value; }
        }

        /// <summary>
        /// Throws InvalidOperationException while ClockOut is null, which is the case for a new
        /// instance.
        /// </summary>
        public System.DateTime ClockOut_NotNull
        {
            get { return this.clockOutField.Value; }
        }

        public int ClockOutTerminal
        {
            get { return this.clockOutTerminalField; }
            set { this.clockOutTerminalField = value; }
        }

        public long ClockOutRef
        {
            get { return this.clockOutRefField; }
            set { this.clockOutRefField = value; }
        }

        public int Dept_Id
        {
            get { return this.dept_IdField; }
            set { this.dept_IdField = value; }
        }

        public int Emp_Id
        {
            get { return this.emp_IdField; }
            set { this.emp_IdField = value; }
        }

        public string EmployeeId
        {
            get { return this.employeeIdField; }
            set { this.employeeIdField = value; }
        }

        public string FirstName
        {
            get { return this.firstNameField; }
            set { this.firstNameField = value; }
        }

        public string FamilyName
        {
            get { return this.familyNameField; }
            set { this.familyNameField = value; }
        }

        public System.DateTime HoursTotal
        {
            get { return this.hoursTotalField; }
            set { this.hoursTotalField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }

        public bool IsConfirmed
        {
            get { return this.isConfirmedField; }
            set { this.isConfirmedField = value; }
        }

        public string Note
        {
            get { return this.noteField; }
            set { this.noteField = value; }
        }

        public Nullable<System.DateTime> OrigClockIn
        {
            get { return this.origClockInField; }
            set { this.origClockInField = value; }
        }

        /// <summary>
        /// Works on a new instance because the constructor sets OrigClockIn to the base date; it
        /// throws only if the value is later set to null.
        /// </summary>
        public System.DateTime OrigClockIn_NotNull
        {
            get { return this.origClockInField.Value; }
        }
        
        public Nullable<System.DateTime> OrigClockOut
        {
            get { return this.origClockOutField; }
            set { this.origClockOutField = value; }
        }

        public System.DateTime OrigClockOut_NotNull
        {
            get { return this.origClockOutField.Value; }
        }
        
        public int OTC_Ref
        {
            get { return this.oTC_RefField; }
            set { this.oTC_RefField = value; }
        }

        public string Source
        {
            get { return this.sourceField; }
            set { this.sourceField = value; }
        }

        public bool RecordUpdated
        {
            get { return this.recordUpdatedField; }
            set { this.recordUpdatedField = value; }
        }

        public System.DateTime WeekEndingDate
        {
            get { return this.weekEndingDateField; }
            set { this.weekEndingDateField = value; }
        }

        public bool UpdateNeeded
        {
            get { return this.updateNeededField; }
            set { this.updateNeededField = value; }
        }

        #endregion

        #region FormatedOutputData

        /// <summary>
        /// Builds the session date as dd/MM/yyyy and both clock times as 12-hour hh:mm with an
        /// AM/PM designator, then appends ": [note]" when Note has text. The space after each
        /// format colon is part of the format, so each date and time part begins with a space. The
        /// "/" and ":" separators and the designator come from the current culture. ClockOut.Value
        /// throws while ClockOut is null, so only clocked-out sessions can be shown.
        /// </summary>
        public string RowFormat
        {
            get
            {
                // <date> <start> - <fin>: <commentaires>

                string strFormatedLine = 
                    string.Format("{0: dd/MM/yyyy} {1: hh:mm tt} - {2: hh:mm tt}", 
                        this.BaseDate.Date, this.ClockIn, this.ClockOut.Value);
                
                // A null or empty note adds nothing, so the line ends after the clock-out time.
                strFormatedLine = string.IsNullOrEmpty(this.Note) ?
                                    strFormatedLine:
                                    strFormatedLine + string.Format(": [{0}]", this.Note);
                return strFormatedLine;
            }
        }
        #endregion
    }
}
