/*
 * Describes one job session as a row in the local SQLite store, with its own AutoIncrement key and
 * separate ids with Phone and Elretix prefixes that link it to attendance sessions and job
 * sessions. Each property reads and writes one private field, and nothing is derived or validated,
 * so callers must keep the link ids consistent with the attendance session rows they name.
 */
using System;
using GalroTo.BusinessEntities;
using SQLite;


namespace GalroTo.BusinessEntities
{
    public class beMobileAppJobSession
    {
        #region Constructors
        /// <summary>
        /// Every id and Emp_Id start at -1 and Details starts empty; BaseDate is not set, so it
        /// stays DateTime.MinValue, unlike the attendance session, which starts at the framework
        /// base date.
        /// </summary>
        public beMobileAppJobSession()
        {
            mobileApp_JobSess_IdField = -1;
            elretixMobileApp_JobSess_IdField = -1;
            elretix_JobSessIdField = -1;
            elretix_AttSessIdField = -1;
            phone_AttSessIdField = -1;
            phone_JobSessIdField = -1;
            emp_IdField = -1;
            // ChangedBy is left at 0 while ChangedDate is stamped with the current local time;
            // UpdatePhone and IsConfirmed keep their default of false.
            changedDateField = DateTime.Now;
            isActiveField = true;
            detailsField = string.Empty;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Only this key carries the SQLite PrimaryKey and AutoIncrement attributes; the other long
        /// ids are plain values that the class never checks against other rows.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long MobileApp_JobSess_Id
        {
            get { return this.mobileApp_JobSess_IdField; }
            set { this.mobileApp_JobSess_IdField = value; }
        }

        public long ElretixMobileApp_JobSess_Id
        {
            get { return this.elretixMobileApp_JobSess_IdField; }
            set { this.elretixMobileApp_JobSess_IdField = value; }
        }
        public long Elretix_JobSessId
        {
            get { return this.elretix_JobSessIdField; }
            set { this.elretix_JobSessIdField = value; }
        }

        public long ElretixAttSess_Id
        {
            get { return this.elretix_AttSessIdField; }
            set { this.elretix_AttSessIdField = value; }
        }
        public long Phone_AttSessId
        {
            get { return this.phone_AttSessIdField; }
            set { this.phone_AttSessIdField = value; }
        }
        public long Phone_JobSessId
        {
            get { return this.phone_JobSessIdField; }
            set { this.phone_JobSessIdField = value; }
        }
        public DateTime BaseDate
        {
            get { return this.baseDateField; }
            set { this.baseDateField = value; }
        }

        public string Details
        {
            get { return this.detailsField; }
            set { this.detailsField = value; }
        }

        public int Emp_Id
        {
            get { return this.emp_IdField; }
            set { this.emp_IdField = value; }
        }

        public bool UpdatePhone
        {
            get { return this.updatePhoneField; }
            set { this.updatePhoneField = value; }
        }

        public bool IsConfirmed
        {
            get { return this.isConfirmedField; }
            set { this.isConfirmedField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }

        /// <summary>
        /// ChangedBy is an int here, while the attendance session declares it as long, so a value
        /// moved between the two needs a conversion.
        /// </summary>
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
       

        #endregion

        #region Private Fields

        private long mobileApp_JobSess_IdField;
        private long elretixMobileApp_JobSess_IdField;
        private long elretix_JobSessIdField;
        private long elretix_AttSessIdField;
        private long phone_AttSessIdField;
        private long phone_JobSessIdField;
        private DateTime baseDateField;
        private string detailsField;
        private int emp_IdField;
        private bool updatePhoneField;
        private bool isConfirmedField;
        private bool isActiveField;
        private int changedByField;
        private DateTime changedDateField;


        #endregion


    }
}
