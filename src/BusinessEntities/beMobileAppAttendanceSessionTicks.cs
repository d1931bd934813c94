/*
 * Holds one attendance session row for sqlite-net, pairing the local key with the Elretix
 * attendance ids and storing BaseDate and ChangedDate as DateTime tick counts rather than DateTime
 * values.
 */
using System;
using SQLite;
using GalroTo.SystemFramework;

namespace GalroTo.BusinessEntities
{
    public class beMobileAppAttendanceSessionTicks
    {
        private long mobileApp_AttSess_IdField;
        private long elretix_AttSessIdField;
        private long baseDateField;
        private long changedDateField;
        private int emp_IdField;
        private bool isConfirmedField;
        private bool isActiveField;
        private bool updatePhoneField;

        /// <summary>
        /// Ids start at -1 and BaseDate at the ticks of FrameworkFunctions.baseDate_DateTime;
        /// Phone_AttSessId and ChangedBy are not assigned and stay 0, and Details stays null.
        /// </summary>
        public beMobileAppAttendanceSessionTicks()
        {
            mobileApp_AttSess_IdField = -1;
            elretix_AttSessIdField = -1;
            ElretixMobileApp_AttSess_Id = -1;
            baseDateField = FrameworkFunctions.baseDate_DateTime.Ticks;
            // Taken once at construction from the local clock; new DateTime(ChangedDate) turns it
            // back into a DateTime.
            changedDateField = DateTime.Now.Ticks;
            emp_IdField = -1;
            isActiveField = true;
            updatePhoneField = false;
            // New rows start unconfirmed here, unlike beJobSession, whose IsConfirmed defaults to
            // true.
            isConfirmedField = false;
            isActiveField = true;
        }

        /// <summary>
        /// sqlite-net maps this as the auto-incrementing primary key; -1 is the value before one is
        /// set.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long MobileApp_AttSess_Id
        {
            get { return mobileApp_AttSess_IdField; }
            set { mobileApp_AttSess_IdField = value; }
        }

        public long ElretixMobileApp_AttSess_Id { get; set; }

        public long Phone_AttSessId { get; set; }

        public long ElretixAttSess_Id
        {
            get { return elretix_AttSessIdField; }
            set { elretix_AttSessIdField = value; }
        }

        public long BaseDate
        {
            get { return baseDateField; }
            set { baseDateField = value; }
        }

        public long ChangedDate
        {
            get { return changedDateField; }
            set { changedDateField = value; }
        }

        public string Details { get; set; }

        public int Emp_Id
        {
            get { return emp_IdField; }
            set { emp_IdField = value; }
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

        public bool UpdatePhone
        {
            get { return updatePhoneField; }
            set { updatePhoneField = value; }
        }

        public long ChangedBy { get; set; }
    }
}
