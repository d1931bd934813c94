/*
 * Describes one payroll account's balance for a base date as a row in the local SQLite store,
 * together with pay rate, multipliers, pay code and source. Edits are tracked with a Changed flag
 * that many setters raise on their own, so a caller can tell whether an object was modified after
 * the constructor cleared the flag. The balance is kept as a tick count, and its setter keeps a
 * DateTime view of it in step.
 */
using System;
using System.Xml.Serialization;
using GalroTo.SystemFramework;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [Serializable()]
    public class bePayrollAccountDailyBalance
    {
        #region Constructors
        /// <summary>
        /// Fields are written directly, which bypasses the setters that raise Changed, and the flag
        /// is cleared last; ChangedDate, BaseDate and WeekEndingDate all start at the framework
        /// base date rather than the current time.
        /// </summary>
        public bePayrollAccountDailyBalance()
        {
            balanceField = 0;
            baseDateField = FrameworkFunctions.baseDate_DateTime;
            basePayRateField = 0;
            changedByField = -1;
            changedDateField = FrameworkFunctions.baseDate_DateTime;
            emp_IdField = -1;
            gLAccountField = string.Empty;
            isActiveField = true;
            isOSHARequiredField = false;
            pADB_IdField = -1;
            payAcc_IdField = -1;
            payAcc_IdElretixField = -1;
            sourceField = string.Empty;
            weekEndingDateField = FrameworkFunctions.baseDate_DateTime;
            oTCChangeField = false;
            payCode_IdField = -1;
            // Both multipliers start at 1 instead of the decimal default of 0.
            multiplierField = 1m;
            multiplier_BPRField = 1m;
            Changed = false;
        }

        #endregion

        #region Public Properties

        public int PayAcc_Id
        {
            get { return this.payAcc_IdField; }
            // Setting PayAcc_Id marks the object changed even when the value is the same, since no
            // comparison is made; filling an object through these setters leaves Changed true
            // unless it is reset afterwards.
            set { this.payAcc_IdField = value;Changed =true; }
        }

        public int PayAcc_IdElretix
        {
            get { return this.payAcc_IdElretixField; }
            set { this.payAcc_IdElretixField = value; Changed = true; }
        }


        /// <summary>
        /// Multiplier_BPR, Multiplier, PayCode_Id, OTCChange, Emp_Id, GLAccount, IsOSHARequired and
        /// WeekEndingDate do not raise Changed, so edits to them alone leave the flag as it was.
        /// </summary>
        public decimal Multiplier_BPR
        {
            get { return this.multiplier_BPRField; }
            set { this.multiplier_BPRField = value; }
        }

        public decimal Multiplier
        {
            get { return this.multiplierField; }
            set { this.multiplierField = value; }
        }

        public int PayCode_Id
        {
            get { return this.payCode_IdField; }
            set { this.payCode_IdField = value; }
        }

        public bool OTCChange
        {
            get { return this.oTCChangeField; }
            set { this.oTCChangeField = value; }
        }

        public bool Changed
        {
            get { return this.changedField; }
            set { this.changedField = value; }
        }

        public long Balance
        {
            get { return this.balanceField; }
            set { this.balanceField = value;
            // A positive balance becomes a DateTime of that many ticks; for example, 324000000000
            // ticks (9 hours) gives 0001-01-01 09:00. Zero or a negative balance gives
            // DateTime.MinValue, so the view cannot show a negative balance. A balance above
            // DateTime.MaxValue ticks would make the constructor throw.
            if (balanceField > 0)
            {
                this.balance_AsDateTimeField = new DateTime(this.balanceField);
            }
            else
            {
                this.balance_AsDateTimeField = new DateTime(0);
            }
            Changed = true;
            }
        }

        /// <summary>
        /// Read-only and refreshed only by the Balance setter; the constructor writes balanceField
        /// directly, leaving this at its default DateTime.MinValue, which matches the zero balance.
        /// </summary>
        public DateTime Balance_AsDateTime
        {
            get { return this.balance_AsDateTimeField; }
        }

        public DateTime BaseDate
        {
            get { return this.baseDateField; }
            set { this.baseDateField = value; Changed = true; }
        }

        public decimal BasePayRate
        {
            get { return this.basePayRateField; }
            set { this.basePayRateField = value; Changed = true; }
        }

        public int ChangedBy
        {
            get { return this.changedByField; }
            set { this.changedByField = value; Changed = true; }
        }

        public DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; Changed = true; }
        }

        public int Emp_Id
        {
            get { return this.emp_IdField; }
            set { this.emp_IdField = value; }
        }

        public string GLAccount
        {
            get { return this.gLAccountField; }
            set { this.gLAccountField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; Changed = true; }
        }

        public bool IsOSHARequired
        {
            get { return this.isOSHARequiredField; }
            set { this.isOSHARequiredField = value; }
        }

        /// <summary>
        /// The row id, the AutoIncrement key; PayAcc_Id is the payroll account it belongs to.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long PADB_Id
        {
            get { return this.pADB_IdField; }
            // Writing the key also raises Changed, so assigning the id by any code marks the
            // object changed.
            set { this.pADB_IdField = value; Changed = true; }
        }

        public string Source
        {
            get { return this.sourceField; }
            set { this.sourceField = value; Changed = true; }
        }

        public DateTime WeekEndingDate
        {
            get { return this.weekEndingDateField; }
            set { this.weekEndingDateField = value; }
        }
        
        #endregion

        #region Private Fields

        private int payAcc_IdField;
        private int payAcc_IdElretixField;
        private decimal multiplier_BPRField;
        private decimal multiplierField;
        private int payCode_IdField;
        private bool oTCChangeField;
        private bool changedField;
        private long balanceField;
        private DateTime balance_AsDateTimeField;
        private DateTime baseDateField;
        private decimal basePayRateField;
        private int changedByField;
        private DateTime changedDateField;
        private int emp_IdField;
        private string gLAccountField;
        private bool isActiveField;
        private bool isOSHARequiredField;
        private long pADB_IdField;
        private string sourceField;
        private DateTime weekEndingDateField;


        #endregion
    }
}
