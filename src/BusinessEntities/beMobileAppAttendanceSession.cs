/*
 * Describes one attendance session as a row in the local SQLite store, keyed by
 * MobileApp_AttSess_Id and carrying the employee, base date, confirmation and activity flags and
 * several cross-reference ids. All state lives in the object's own fields and auto-properties, and
 * no member computes anything.
 */
using System;
using GalroTo.BusinessEntities;
using SQLite;

namespace GalroTo.BusinessEntities
{
    /// <summary>
    /// Attendance session record in the local SQLite database; the job session refers to it through
    /// Phone_AttSessId and ElretixAttSess_Id.
    /// </summary>
    public class beMobileAppAttendanceSession
    {
        #region Constructors
        /// <summary>
        /// Id fields and Emp_Id start at -1 as a no-value marker, but Phone_AttSessId is never set
        /// here and so starts at 0, and ChangedBy also stays 0; Details stays null, unlike the job
        /// session, which starts it empty.
        /// </summary>
        public beMobileAppAttendanceSession()
        {
            mobileApp_AttSess_IdField= -1;
            elretix_AttSessIdField=-1;
          
            ElretixMobileApp_AttSess_Id= -1;

            // BaseDate starts at the framework's shared base date, the same value other entities
            // assign directly, while ChangedDate takes the current local time.
            baseDateField = Convert.ToDateTime(SystemFramework.FrameworkFunctions.baseDate_DateTime);
            changedDateField = DateTime.Now;
            emp_IdField = -1;
            isActiveField = true;
            updatePhoneField = false;
            isConfirmedField = false;
            isActiveField = true;

        }

    
        #endregion

        #region Public Properties

        [PrimaryKey, AutoIncrement]
        public long MobileApp_AttSess_Id
        {
            get { return this.mobileApp_AttSess_IdField; }
            set { this.mobileApp_AttSess_IdField = value; }
        }

        public long ElretixMobileApp_AttSess_Id { get; set; }

        public long Phone_AttSessId { get; set; }

        public long ElretixAttSess_Id
        {
            get { return this.elretix_AttSessIdField; }
            set { this.elretix_AttSessIdField = value; }
        }
        
        public DateTime BaseDate
        {
            get { return this.baseDateField; }
            set { this.baseDateField = value; }
        }

        public DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; }
        }

       public string Details { get; set; }

        public int Emp_Id
        {
            get { return this.emp_IdField; }
            set { this.emp_IdField = value; }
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

        public bool UpdatePhone
        {
            get { return this.updatePhoneField; }
            set { this.updatePhoneField = value; }
        }

        /// <summary>
        /// ChangedBy is a long here, while the job session declares the same property as int.
        /// </summary>
        public long ChangedBy { get; set; }

      
        #endregion

        #region Private Fields

        private long mobileApp_AttSess_IdField;
        private long elretix_AttSessIdField;
        private DateTime baseDateField;
        private DateTime changedDateField;
        private int emp_IdField;
        private bool isConfirmedField;
        private bool isActiveField;
        private bool updatePhoneField;
   
        #endregion
    }
}
