/*
 * Describes one member of a pay class as a row in the local SQLite store, linking a pay class to
 * payroll, bank, overflow, withdrawal and shared accounts, with order, multipliers and flags. Four
 * limits (daily, weekly, job daily and job weekly) are stored as nullable DateTime values. Each
 * limit has two read-only views: a _NotNull form that falls back to the framework's null base
 * date, and a _LessBaseDate form that turns the limit into its distance from the framework base
 * date. The stored fields are plain, and the views are computed from them on each read.
 */
using System;
using System.Xml.Serialization;
using GalroTo.BusinessEntities;
using SQLite;
using GalroTo.SystemFramework;

namespace GalroTo.BusinessEntities
{
    [Serializable()]
    public class bePayClassMember
    {
        #region Constructors
        /// <summary>
        /// Account ids, ListOrder and PremAccFor start at -1, every limit starts null, both
        /// multipliers start at 1, IsActive starts true and the remaining flags false, and
        /// PremiumId starts empty rather than null.
        /// </summary>
        public bePayClassMember()
        {
            autoFillBankField = false;
            bankAcc_IdField = -1;
            changedByField = -1;
            changedDateField = DateTime.Now;
            isActiveField = true;
            listOrderField = -1;
            overflowPayAcc_IdField = -1;
            payAcc_IdField = -1;
            payClass_IdField = -1;
            payClsMem_IdField = -1;
            premAccForField = -1;
            autoBankMultiplierField = 1m;
            withdrawalPayAccIdField = -1;
            oTCRowVisibleField = false;
            oTCDailyBalanceEnabledField = false;
            oTCTransferEnabledField = false;

            dailyLimitField = null;
            weeklyLimitField = null;
            jobDailyLimitField = null;
            jobWeeklyLimitField = null;
            jobMultiplierField = 1m;
            sharedPayAccIdField = -1;
            isPlaceHolderField = false;
            attendanceRelatedField = false;
            premiumIdField = string.Empty;
            changedField = false;
        }

        #endregion

        #region Public Properties

        [PrimaryKey, AutoIncrement]
        public int PayClsMem_Id
        {
            get { return this.payClsMem_IdField; }
            set { this.payClsMem_IdField = value; }
        }

        public string PremiumId
        {
            get { return this.premiumIdField; }
            set { this.premiumIdField = value; }
        }

        /// <summary>
        /// Changed is a plain flag: no setter in this class raises it, so callers must set it
        /// themselves.
        /// </summary>
        public bool Changed
        {
            get { return this.changedField; }
            set { this.changedField = value; }
        }

        public bool AttendanceRelated
        {
            get { return this.attendanceRelatedField; }
            set { this.attendanceRelatedField = value; }
        }

        public bool IsPlaceHolder
        {
            get { return this.isPlaceHolderField; }
            set { this.isPlaceHolderField = value; }
        }

        /// <summary>
        /// Starts at 1 from the constructor, not the decimal default of 0, as does
        /// AutoBankMultiplier.
        /// </summary>
        public decimal JobMultiplier
        {
            get { return this.jobMultiplierField; }
            set { this.jobMultiplierField = value; }
        }

        public DateTime? JobDailyLimit
        {
            get { return this.jobDailyLimitField; }
            set { this.jobDailyLimitField = value; }
        }
        /// <summary>
        /// Returns the stored job daily limit, or FrameworkFunctions.baseDate_DateTimeNull when
        /// none is stored, so callers that need a plain DateTime never meet null; the null case
        /// cannot be told apart from a limit stored with that same value.
        /// </summary>
        public DateTime JobDailyLimit_NotNull
        {
            get
            {
                if (this.jobDailyLimitField.HasValue)
                {
                    return this.jobDailyLimitField.Value;
                }
                else
                {
                    return FrameworkFunctions.baseDate_DateTimeNull;
                }
            }
        }

        /// <summary>
        /// Gives the job daily limit as ticks past the framework base date, wrapped in a DateTime
        /// counted from DateTime.MinValue; for example, a limit 7 hours 30 minutes after the base
        /// date gives 0001-01-01 07:30. A missing limit gives new DateTime(), which is
        /// DateTime.MinValue and so matches a limit equal to the base date. A limit earlier than
        /// the base date gives negative ticks, which the DateTime constructor rejects with
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime JobDailyLimit_LessBaseDate
        {
            get
            {
                if(this.jobDailyLimitField.HasValue)
                {
                    // Reads through JobDailyLimit_NotNull, but this branch runs only when a value
                    // exists, so the fallback is never used here.
                    DateTime value = new DateTime(JobDailyLimit_NotNull.Ticks - FrameworkFunctions.baseDate_DateTime.Ticks);
                    return value;

                }
                else
                {
                    return new DateTime();
                }                      
                
            }
        }

        public DateTime? JobWeeklyLimit
        {
            get { return this.jobWeeklyLimitField; }
            set { this.jobWeeklyLimitField = value; }
        }
        /// <summary>
        /// Applies the same null fallback as the job daily limit, to the job weekly limit.
        /// </summary>
        public DateTime JobWeeklyLimit_NotNull
        {
            get
            {
                if (this.jobWeeklyLimitField.HasValue)
                {
                    return this.jobWeeklyLimitField.Value;
                }
                else
                {
                    return FrameworkFunctions.baseDate_DateTimeNull;
                }
            }
        }

        /// <summary>
        /// Uses the same tick subtraction as the job daily form; for instance, a limit 40 hours
        /// after the base date gives 0001-01-02 16:00, since the result counts from
        /// DateTime.MinValue and spills past one day.
        /// </summary>
        public DateTime JobWeeklyLimit_LessBaseDate
        {
            get
            {
                if (this.jobWeeklyLimitField.HasValue)
                {
                    DateTime value = new DateTime(JobWeeklyLimit_NotNull.Ticks - FrameworkFunctions.baseDate_DateTime.Ticks);
                    return value;

                }
                else
                {
                    return new DateTime();
                }
            }
        }

        public int SharedPayAccId
        {
            get { return this.sharedPayAccIdField; }
            set { this.sharedPayAccIdField = value; }
        }

        public DateTime? WeeklyLimit
        {
            get { return this.weeklyLimitField; }
            set { this.weeklyLimitField = value; }
        }

        /// <summary>
        /// Applies the same null fallback as the job limits to the weekly limit.
        /// </summary>
        public DateTime WeeklyLimit_NotNull
        {
            get
            {
                if (this.weeklyLimitField.HasValue)
                {
                    return this.weeklyLimitField.Value;
                }
                else
                {
                    return FrameworkFunctions.baseDate_DateTimeNull;
                }
            }
        }

        /// <summary>
        /// Gives the weekly limit as an offset from the base date, computed exactly as for the job
        /// limits, including the MinValue result when no limit is stored and the exception when the
        /// limit precedes the base date.
        /// </summary>
        public DateTime WeeklyLimit_LessBaseDate
        {
            get
            {
                if (this.weeklyLimitField.HasValue)
                {
                    DateTime value = new DateTime(WeeklyLimit_NotNull.Ticks - FrameworkFunctions.baseDate_DateTime.Ticks);
                    return value;

                }
                else
                {
                    return new DateTime();
                }
            }
        }

        public DateTime? DailyLimit
        {
            get { return this.dailyLimitField; }
            set { this.dailyLimitField = value; }
        }

        /// <summary>
        /// Daily limit with the same baseDate_DateTimeNull fallback as the others.
        /// </summary>
        public DateTime DailyLimit_NotNull
        {
            get
            {
                if (this.dailyLimitField.HasValue)
                {
                    return this.dailyLimitField.Value;
                }
                else
                {
                    return FrameworkFunctions.baseDate_DateTimeNull;
                }
            }
        }

        /// <summary>
        /// Daily limit as an offset from the base date; for example, a limit 8 hours after the base
        /// date yields 0001-01-01 08:00, while null yields DateTime.MinValue.
        /// </summary>
        public DateTime DailyLimit_LessBaseDate
        {
            get
            {
                if (this.dailyLimitField.HasValue)
                {
                    DateTime value = new DateTime(DailyLimit_NotNull.Ticks - FrameworkFunctions.baseDate_DateTime.Ticks);
                    return value;

                }
                else
                {
                    return new DateTime();
                }
            }
        }

        public bool AutoFillBank
        {
            get { return this.autoFillBankField; }
            set { this.autoFillBankField = value; }
        }

        public int BankAcc_Id
        {
            get { return this.bankAcc_IdField; }
            set { this.bankAcc_IdField = value; }
        }

        public int ChangedBy
        {
            get { return this.changedByField; }
            set { this.changedByField = value; }
        }

        public DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }

        public int ListOrder
        {
            get { return this.listOrderField; }
            set { this.listOrderField = value; }
        }

        public int OverflowPayAcc_Id
        {
            get { return this.overflowPayAcc_IdField; }
            set { this.overflowPayAcc_IdField = value; }
        }

        public int PayAcc_Id
        {
            get { return this.payAcc_IdField; }
            set { this.payAcc_IdField = value; }
        }

        public int PayClass_Id
        {
            get { return this.payClass_IdField; }
            set { this.payClass_IdField = value; }
        }

        public int PremAccFor
        {
            get { return this.premAccForField; }
            set { this.premAccForField = value; }
        }

        /// <summary>
        /// Shares a naming pattern with AutoFillBank and BankAcc_Id, but the class stores the three
        /// independently and applies no rule between them.
        /// </summary>
        public decimal AutoBankMultiplier
        {
            get { return this.autoBankMultiplierField; }
            set { this.autoBankMultiplierField = value; }
        }

        public int WithdrawalPayAccId
        {
            get { return this.withdrawalPayAccIdField; }
            set { this.withdrawalPayAccIdField = value; }
        }

        public bool OTCRowVisible
        {
            get { return this.oTCRowVisibleField; }
            set { this.oTCRowVisibleField = value; }
        }

        public bool OTCDailyBalanceEnabled
        {
            get { return this.oTCDailyBalanceEnabledField; }
            set { this.oTCDailyBalanceEnabledField = value; }
        }

        public bool OTCTransferEnabled
        {
            get { return this.oTCTransferEnabledField; }
            set { this.oTCTransferEnabledField = value; }
        }

        #endregion

        #region Private Fields
        private int payClsMem_IdField;
        private string premiumIdField;
        private bool changedField;
        private bool attendanceRelatedField;
        private bool isPlaceHolderField;
        private decimal jobMultiplierField;
        /// <summary>
        /// The four nullable limit fields back both the public nullable properties and the computed
        /// views; null means no limit is stored.
        /// </summary>
        private DateTime? jobDailyLimitField;
        private DateTime? jobWeeklyLimitField;
        private int sharedPayAccIdField;
        private DateTime? weeklyLimitField;
        private DateTime? dailyLimitField;
        private bool autoFillBankField;
        private int bankAcc_IdField;
        private int changedByField;
        private DateTime changedDateField;
        private bool isActiveField;
        private int listOrderField;
        private int overflowPayAcc_IdField;
        private int payAcc_IdField;
        private int payClass_IdField;
        private int premAccForField;
        private decimal autoBankMultiplierField;
        private int withdrawalPayAccIdField;
        private bool oTCRowVisibleField;
        private bool oTCDailyBalanceEnabledField;
        private bool oTCTransferEnabledField;


        #endregion


    }
}
