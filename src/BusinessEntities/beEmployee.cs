/*
 * Holds one employee row for the local SQLite store, with Emp_Id as the sqlite-net auto-increment
 * primary key. The constructor sets every id to -1, strings to empty, and the password attempt
 * count to zero. All flags start false except IsActive, so a new instance is an active, unlocked
 * employee without mobile app access. FullName joins the first and family names for display.
 */
using System;
using SQLite;
using GalroTo.Models;

namespace GalroTo.BusinessEntities
{
    public class beEmployee
    {
        #region Fields

        /// <summary>
        /// Starts at -1 before the row is stored.
        /// </summary>
        private int emp_IdField;

        /// <summary>
        /// A second id kept apart from the local key Emp_Id; also -1 by default.
        /// </summary>
        private int emp_IdElretixField;

        private string employeeIdField;   //text no.

        /// <summary>
        /// Stored as text, so its -1 default is the string "-1" rather than a number.
        /// </summary>
        private string handPunchIdField;  //int per maintainance table

        private int dept_IdField;

        private int budgetaryDepartmentField;

        private string familyNameField;

        private string firstNameField;

        private string deviceID1Field;

        private string deviceID2Field;

        private string passwordField;

        private bool isActiveField;

        private bool isLockedField;

        private bool mobileAppAccessField;

        private bool loggedInField;

        /// <summary>
        /// A long, unlike the int ids around it, and also -1 by default.
        /// </summary>
        private long site_IdField;
        /// <summary>
        /// Starts at zero in the constructor; nothing in this class changes it or IsLocked.
        /// </summary>
        private int passwordAttemptsField;
        /// <summary>
        /// This field and the two below lack the Field suffix the others use, so trace them by
        /// their property names.
        /// </summary>
        private bool sendInformationtoElretix;

        private bool workOnClosedJobs;
        private bool workOnClosedOperations;
        #endregion
        //--------------------------------------------------------------------------


        #region Class Constructors
        public beEmployee()
        {
            this.emp_IdField = -1;
            this.emp_IdElretixField = -1;
            this.employeeIdField = string.Empty;
            // The default is given as text because HandPunchId is a string, unlike the numeric -1
            // ids around it.
            this.handPunchIdField = "-1";
            this.dept_IdField = -1;
            this.budgetaryDepartmentField = -1;
            this.familyNameField = string.Empty;
            this.firstNameField = string.Empty;
            this.passwordField = string.Empty;
            this.deviceID1Field = string.Empty;
            this.deviceID2Field = string.Empty;
            // IsActive is the only flag that starts true.
            this.isActiveField = true;
            this.isLockedField = false;
            this.mobileAppAccessField = false;
            this.loggedInField = false;
            this.site_IdField = -1;
            this.passwordAttemptsField = 0;
            this.sendInformationtoElretix = false;
            // Both closed-work flags start false and change only through their setters.
            this.workOnClosedJobs = false;
            this.workOnClosedOperations = false;
        }

        #endregion Class Constructors

        //-------------------------------------------------------------------
        #region Properties
        [AutoIncrement, PrimaryKey]
        public int Emp_Id
        {
            get { return this.emp_IdField; }
            set { this.emp_IdField = value; }
        }

        public int Emp_IdElretix
        {
            get { return this.emp_IdElretixField; }
            set { this.emp_IdElretixField = value; }
        }

        public string EmployeeId
        {
            get { return this.employeeIdField; }
            set { this.employeeIdField = value; }
        }
        public string HandPunchId
        {
            get { return this.handPunchIdField; }
            set { this.handPunchIdField = value; }
        }
        public int Dept_Id
        {
            get { return this.dept_IdField; }
            set { this.dept_IdField = value; }
        }
        public int BudgetaryDepartment
        {
            get { return this.budgetaryDepartmentField; }
            set { this.budgetaryDepartmentField = value; }
        }
        public string FamilyName
        {
            get { return this.familyNameField; }
            set { this.familyNameField = value; }
        }
        public string FirstName
        {
            get { return this.firstNameField; }
            set { this.firstNameField = value; }
        }
        public string DeviceID1
        {
            get { return this.deviceID1Field; }
            set { this.deviceID1Field = value; }
        }
        public string DeviceID2
        {
            get { return this.deviceID2Field; }
            set { this.deviceID2Field = value; }
        }
        public string Password
        {
            get { return this.passwordField; }
            set { this.passwordField = value; }
        }
        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }    
        }
        public bool IsLocked
        {
            get { return this.isLockedField; }
            set { this.isLockedField = value; }    
        }
        public bool MobileAppAccess
        {
            get { return this.mobileAppAccessField; }
            set { this.mobileAppAccessField = value; }
        }
        public bool LoggedIn
        {
            get { return this.loggedInField; }
            set { this.loggedInField = value; }
        }
        public long Site_Id
        {
            get { return this.site_IdField; }
            set { this.site_IdField = value; }
        }
        public int PasswordAttempts
        {
            get { return this.passwordAttemptsField; }
            set { this.passwordAttemptsField = value; }
        }
        public bool SendInformationtoElretix
        {
            get { return this.sendInformationtoElretix; }
            set { this.sendInformationtoElretix = value; }
        }
        public bool WorkOnClosedJobs
        {
            get { return this.workOnClosedJobs; }
            set { this.workOnClosedJobs = value; }
        }
        public bool WorkOnClosedOperations
        {
            get { return workOnClosedOperations; }
            set { this.workOnClosedOperations = value; }
        }

        #endregion Properties

        #region methods
        //--------------------------------------------------------------------------
        /// <summary>
        /// Base date used for all date time values that are 
        /// not using a valid date eg. StartTime EndTime as of TimeOfDay etc.
        /// </summary>
        public static System.DateTime baseDate_DateTime = new System.DateTime(1900, 1, 1);
        //--------------------------------------------------------------------------
        #endregion methods

        #region Bound Properties

        public string FullName
        {
            // Puts a single space between the two names. With the constructor's empty defaults the
            // result is one space, and an empty first name leaves a leading space.
            get { return string.Format("{0} {1}", FirstName, FamilyName); }
        }
        #endregion Bound Properties
    }//class
}
