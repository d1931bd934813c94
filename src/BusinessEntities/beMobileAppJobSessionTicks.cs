/*
 * Holds one job session link row for sqlite-net: it ties the local key to the phone-side job and
 * attendance ids and to the matching Elretix ids, with its own flags for activity, confirmation
 * and phone updates.
 */
using System;
using SQLite;

namespace GalroTo.BusinessEntities
{
    /// <summary>
    /// Job session link between the phone row (Phone_JobSessId, Phone_AttSessId) and its Elretix
    /// ids. Dates are DateTime.Ticks; -1 means no id yet.
    /// </summary>
    public class beMobileAppJobSessionTicks
    {
        private long mobileApp_JobSess_IdField;
        private long elretixMobileApp_JobSess_IdField;
        private long elretix_JobSessIdField;
        private long elretix_AttSessIdField;
        private long phone_AttSessIdField;
        private long phone_JobSessIdField;
        private long baseDateField;
        private string detailsField;
        private int emp_IdField;
        private bool updatePhoneField;
        private bool isConfirmedField;
        private bool isActiveField;
        private int changedByField;
        private long changedDateField;

        /// <summary>
        /// Unlike beMobileAppAttendanceSessionTicks, BaseDate is not set here and stays 0 ticks,
        /// which is DateTime.MinValue rather than the framework base date; ChangedBy stays 0, and
        /// IsConfirmed and UpdatePhone stay false.
        /// </summary>
        public beMobileAppJobSessionTicks()
        {
            mobileApp_JobSess_IdField = -1;
            elretixMobileApp_JobSess_IdField = -1;
            elretix_JobSessIdField = -1;
            elretix_AttSessIdField = -1;
            phone_AttSessIdField = -1;
            phone_JobSessIdField = -1;
            emp_IdField = -1;
            // Local clock ticks at construction; no setter refreshes it, so a caller has to
            // overwrite it to record a later change.
            changedDateField = DateTime.Now.Ticks;
            isActiveField = true;
            // Details starts empty rather than null, so string operations on a new row need no
            // null check.
            detailsField = string.Empty;
        }

        /// <summary>
        /// sqlite-net maps this as the auto-incrementing primary key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long MobileApp_JobSess_Id
        {
            get { return mobileApp_JobSess_IdField; }
            set { mobileApp_JobSess_IdField = value; }
        }

        public long ElretixMobileApp_JobSess_Id
        {
            get { return elretixMobileApp_JobSess_IdField; }
            set { elretixMobileApp_JobSess_IdField = value; }
        }

        public long Elretix_JobSessId
        {
            get { return elretix_JobSessIdField; }
            set { elretix_JobSessIdField = value; }
        }

        public long ElretixAttSess_Id
        {
            get { return elretix_AttSessIdField; }
            set { elretix_AttSessIdField = value; }
        }

        public long Phone_AttSessId
        {
            get { return phone_AttSessIdField; }
            set { phone_AttSessIdField = value; }
        }

        public long Phone_JobSessId
        {
            get { return phone_JobSessIdField; }
            set { phone_JobSessIdField = value; }
        }

        public long BaseDate
        {
            get { return baseDateField; }
            set { baseDateField = value; }
        }

        public string Details
        {
            get { return detailsField; }
            set { detailsField = value; }
        }

        public int Emp_Id
        {
            get { return emp_IdField; }
            set { emp_IdField = value; }
        }

        public bool UpdatePhone
        {
            get { return updatePhoneField; }
            set { updatePhoneField = value; }
        }

        public bool IsConfirmed
        {
            get { return isConfirmedField; }
            set { isConfirmedField = value; }
        }

        public bool IsActive
        {
            get { return isActiveField; }
            set { isActiveField = value; }
        }

        public int ChangedBy
        {
            get { return changedByField; }
            set { changedByField = value; }
        }

        /// <summary>
        /// A tick is 100 nanoseconds, so one second is 10,000,000 ticks; new DateTime(ChangedDate)
        /// gives the DateTime back.
        /// </summary>
        public long ChangedDate
        {
            get { return changedDateField; }
            set { changedDateField = value; }
        }
    }
}
