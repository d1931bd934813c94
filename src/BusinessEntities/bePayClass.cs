/*
 * Describes one pay class as a row in the local SQLite store: its local key and Elretix id, names
 * and grouping, default and active flags, the pay definition it uses and its pre-overflow
 * settings. Every property maps straight to a private field with no checks. The Changed flag holds
 * only what a caller writes, since no setter here raises it.
 */
using System;
using System.Xml.Serialization;
using GalroTo.BusinessEntities;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [Serializable()]
    public class bePayClass
    {
        #region Constructors
        /// <summary>
        /// Ids, ChangedBy and PreOverflowAccount start at -1 and strings start empty; IsActive
        /// starts true and IsDefault false, so a new pay class is active but not the default.
        /// </summary>
        public bePayClass()
        {
            payClass_IdField = -1;
            changedField = false;
            changedByField =-1;
            changedDateField = System.DateTime.Now;
            descriptionField = string.Empty;
            groupNameField = string.Empty;
            isActiveField =true;
            isDefaultField = false;
            nameField = string.Empty;
            // The Elretix id stays -1 until the record is matched to a server row.
            payClass_IdElretixField =-1;
            payDef_IdField = -1;
            preOverflowAccountField =-1;
            // PreOverflowLimit stays null until set, so readers must handle a missing limit; this
            // class offers no non-null fallback for it.
            preOverflowLimitField = null;
        }

        #endregion

        #region Public Properties

        [PrimaryKey, AutoIncrement]
        public int PayClass_Id
        {
            get { return this.payClass_IdField; }
            set { this.payClass_IdField = value; }
        }

        public int PayClass_IdElretix
        {
            get { return this.payClass_IdElretixField; }
            set { this.payClass_IdElretixField = value; }
        }


        /// <summary>
        /// Unlike the daily balance entity, no setter in this class sets Changed, so code that
        /// edits a pay class must set the flag itself if it relies on it.
        /// </summary>
        public bool Changed
        {
            get { return this.changedField; }
            set { this.changedField = value; }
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

        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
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

        public bool IsDefault
        {
            get { return this.isDefaultField; }
            set { this.isDefaultField = value; }
        }

        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        public int PayDef_Id
        {
            get { return this.payDef_IdField; }
            set { this.payDef_IdField = value; }
        }

        public DateTime? PreOverflowLimit
        {
            get { return this.preOverflowLimitField; }
            set { this.preOverflowLimitField = value; }
        }

        /// <summary>
        /// PreOverflowAccount is an int id with -1 as the unset value, while the limit beside it is
        /// a nullable DateTime; the two are stored and set independently.
        /// </summary>
        public int PreOverflowAccount
        {
            get { return this.preOverflowAccountField; }
            set { this.preOverflowAccountField = value; }
        }
    

        #endregion

        #region Private Fields
        private int payClass_IdField;
        private int payClass_IdElretixField;
        private bool changedField;
        private int changedByField;
        private DateTime changedDateField;
        private string descriptionField;
        private string groupNameField;
        private bool isActiveField;
        private bool isDefaultField;
        private string nameField;
        private int payDef_IdField;
        private DateTime? preOverflowLimitField;
        private int preOverflowAccountField;
       

        #endregion
        
    }

}
