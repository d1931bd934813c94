/*
 * Describes one shift as a row in the local SQLite store: its name and grouping, start, end and
 * lag times, pre and post start and end times with their windows, the job, operation, location and
 * pay class it uses, and rounding and premium settings. Every property reads or writes one private
 * field with no checks. Rules between the times, such as their order, are kept only by the code
 * that sets them.
 */
using System;
using System.Xml.Serialization;
using GalroTo.BusinessEntities;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [Serializable()]
    public class beShift
    {
        #region Constructors
        /// <summary>
        /// Every DateTime time field starts at the framework base date, ChangedDate at the current
        /// local time, ids and ListOrder at -1, strings empty, IsActive true and the other flags
        /// false.
        /// </summary>
        public beShift()
        {
            changedByField =-1;
            changedDateField =System.DateTime.Now;
            descriptionField = string.Empty;
            endTimeField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            groupNameField = string.Empty;
            isActiveField = true;
            isAutoField = false;
            isDefaultField = false;
            isFlexShiftField = false;
            job_IdField =-1;
            lagTimeField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            listOrderField =-1;
            loc_IdField = -1;
            nameField = string.Empty;
            oper_IdField = -1;
            // Owner_Id is the one id that starts at 1 rather than -1, so a new shift already
            // carries an owner value.
            owner_IdField = 1;
            payClass_IdField =-1;
            payClassGroup_IdField =-1;
            payrollIdField = string.Empty;
            postEndField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            postStartField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            postStartWindowField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            preEndField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            preStartField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            preStartWindowField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            shift_IdField =-1;
            startTimeField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            recordUpdatedField = false;
            supervisorIdField = -1;
            pushBaseDateField = false;
            // RoundingIncrement and both premiums are set to 0 explicitly, which matches their
            // type defaults.
            roundingIncrementField = 0;
            premiumLaborField = 0;
            premiumPayrollField = 0;

        }

        #endregion

        #region Public Properties


        /// <summary>
        /// PushBaseDate and RecordUpdated are plain flags; no setter here changes them, so whatever
        /// code acts on them must set them.
        /// </summary>
        public bool PushBaseDate
        {
            get { return this.pushBaseDateField; }
            set { this.pushBaseDateField = value; }
        }

        public bool RecordUpdated
        {
            get { return this.recordUpdatedField; }
            set { this.recordUpdatedField = value; }
        }

        public int ChangedBy
        {
            get { return this.changedByField; }
            set { this.changedByField = value; }
        }

        /// <summary>
        /// ChangedDate is stamped with local time at construction but is not updated by any setter.
        /// </summary>
        public DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; }
        }

        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        public DateTime EndTime
        {
            get { return this.endTimeField; }
            set { this.endTimeField = value; }
        }

        public string GroupName
        {
            get { return this.groupNameField; }
            set { this.groupNameField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }

        public bool IsAuto
        {
            get { return this.isAutoField; }
            set { this.isAutoField = value; }
        }

        public bool IsDefault
        {
            get { return this.isDefaultField; }
            set { this.isDefaultField = value; }
        }

        /// <summary>
        /// IsFlexShift, IsAuto and IsDefault all start false, so a new shift is neither the default
        /// nor automatic until set.
        /// </summary>
        public bool IsFlexShift
        {
            get { return this.isFlexShiftField; }
            set { this.isFlexShiftField = value; }
        }

        /// <summary>
        /// Job_Id and Oper_Id are long, the same type as beOperation's key, while Loc_Id,
        /// PayClass_Id and PayClassGroup_Id are int; values copied between them must fit these
        /// types.
        /// </summary>
        public long Job_Id
        {
            get { return this.job_IdField; }
            set { this.job_IdField = value; }
        }

        /// <summary>
        /// LagTime is a DateTime, not a TimeSpan, and starts at the base date like the other times.
        /// </summary>
        public DateTime LagTime
        {
            get { return this.lagTimeField; }
            set { this.lagTimeField = value; }
        }

        public int ListOrder
        {
            get { return this.listOrderField; }
            set { this.listOrderField = value; }
        }

        public int Loc_Id
        {
            get { return this.loc_IdField; }
            set { this.loc_IdField = value; }
        }

        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// Oper_Id starts at -1, which lies below the positive keys SQLite assigns to AutoIncrement
        /// rows.
        /// </summary>
        public long Oper_Id
        {
            get { return this.oper_IdField; }
            set { this.oper_IdField = value; }
        }

        public int Owner_Id
        {
            get { return this.owner_IdField; }
            set { this.owner_IdField = value; }
        }

        public int PayClass_Id
        {
            get { return this.payClass_IdField; }
            set { this.payClass_IdField = value; }
        }

        public int PayClassGroup_Id
        {
            get { return this.payClassGroup_IdField; }
            set { this.payClassGroup_IdField = value; }
        }

        /// <summary>
        /// PayrollId is a string that starts empty, unlike the numeric ids that start at -1.
        /// </summary>
        public string PayrollId
        {
            get { return this.payrollIdField; }
            set { this.payrollIdField = value; }
        }

        /// <summary>
        /// The pre and post times and their windows are six independent DateTime fields; the class
        /// does not check that a window contains or precedes the time it goes with.
        /// </summary>
        public DateTime PostEnd
        {
            get { return this.postEndField; }
            set { this.postEndField = value; }
        }

        public DateTime PostStart
        {
            get { return this.postStartField; }
            set { this.postStartField = value; }
        }

        public DateTime PostStartWindow
        {
            get { return this.postStartWindowField; }
            set { this.postStartWindowField = value; }
        }

        public DateTime PreEnd
        {
            get { return this.preEndField; }
            set { this.preEndField = value; }
        }

        public DateTime PreStart
        {
            get { return this.preStartField; }
            set { this.preStartField = value; }
        }

        public DateTime PreStartWindow
        {
            get { return this.preStartWindowField; }
            set { this.preStartWindowField = value; }
        }

        /// <summary>
        /// Shift_Id is the key for SQLite through its attributes even though it sits among the
        /// other properties; it starts at -1 until a row key is assigned.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Shift_Id
        {
            get { return this.shift_IdField; }
            set { this.shift_IdField = value; }
        }

        public DateTime StartTime
        {
            get { return this.startTimeField; }
            set { this.startTimeField = value; }
        }

        /// <summary>
        /// SupervisorId starts at -1 like the other unset ids.
        /// </summary>
        public int SupervisorId
        {
            get { return this.supervisorIdField; }
            set { this.supervisorIdField = value; }
        }

        /// <summary>
        /// RoundingIncrement is an int with no unit stated in this class and is 0 by default;
        /// nothing here rounds any time with it.
        /// </summary>
        public int RoundingIncrement
        {
            get { return this.roundingIncrementField; }
            set { this.roundingIncrementField = value; }
        }

        /// <summary>
        /// PremiumLabor and PremiumPayroll are decimals stored separately; the class applies
        /// neither to any value.
        /// </summary>
        public decimal PremiumLabor
        {
            get { return this.premiumLaborField; }
            set { this.premiumLaborField = value; }
        }

        public decimal PremiumPayroll
        {
            get { return this.premiumPayrollField; }
            set { this.premiumPayrollField = value; }
        }
        #endregion

        #region Private Fields

        private bool pushBaseDateField;
        private bool recordUpdatedField;
        private int changedByField;
        private DateTime changedDateField;
        private string descriptionField;
        private DateTime endTimeField;
        private string groupNameField;
        private bool isActiveField;
        private bool isAutoField;
        private bool isDefaultField;
        private bool isFlexShiftField;
        private long job_IdField;
        private DateTime lagTimeField;
        private int listOrderField;
        private int loc_IdField;
        private string nameField;
        private long oper_IdField;
        private int owner_IdField;
        private int payClass_IdField;
        private int payClassGroup_IdField;
        private string payrollIdField;
        private DateTime postEndField;
        private DateTime postStartField;
        private DateTime postStartWindowField;
        private DateTime preEndField;
        private DateTime preStartField;
        private DateTime preStartWindowField;
        private int shift_IdField;
        private DateTime startTimeField;
        private int supervisorIdField;
        private int roundingIncrementField;
        private decimal premiumLaborField;
        private decimal premiumPayrollField;


        #endregion

    }
}
