/*
 * Describes one user setting as a row in the local SQLite store: a named text value tied to an
 * employee, with scope, interface type, description, default and active flags, and change stamps.
 * Each property reads or writes one private field, so the class stores what it is given and leaves
 * interpreting Text and Scope to its callers.
 */
using System;
using System.Xml.Serialization;
using GalroTo.BusinessEntities;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [Serializable()]
    public class beUserSetting
    {
        #region Constructors
        /// <summary>
        /// Emp_Id, ChangedBy and the key start at -1; every string starts empty, so reads never
        /// return null until a caller writes one; IsActive starts true and IsDefault false.
        /// </summary>
        public beUserSetting()
        {
            changedByField = -1;
            changedDateField = System.DateTime.Now;
            descriptionField = string.Empty;
            emp_IdField = -1;
            interfaceTypeField = string.Empty;
            isActiveField  = true;
            isDefaultField = false;
            nameField = string.Empty;
            scopeField = string.Empty;
            textField = string.Empty;
            userSetting_IdField = -1;
        }

        #endregion

        #region Public Properties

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

        public int Emp_Id
        {
            get { return this.emp_IdField; }
            set { this.emp_IdField = value; }
        }

        public string InterfaceType
        {
            get { return this.interfaceTypeField; }
            set { this.interfaceTypeField = value; }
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

        public string Scope
        {
            get { return this.scopeField; }
            set { this.scopeField = value; }
        }

        /// <summary>
        /// Text is the only free-form value field and is a string, so any number or flag kept in it
        /// must be converted by the code that reads it.
        /// </summary>
        public string Text
        {
            get { return this.textField; }
            set { this.textField = value; }
        }

        /// <summary>
        /// The key is declared last but is still the table key through its attributes; the -1 set
        /// by the constructor lies below the keys SQLite assigns.
        /// </summary>
        [PrimaryKey,AutoIncrement]
        public int UserSetting_Id
        {
            get { return this.userSetting_IdField; }
            set { this.userSetting_IdField = value; }
        }


        #endregion

        #region Private Fields


        private int changedByField;
        private DateTime changedDateField;
        private string descriptionField;
        private int emp_IdField;
        private string interfaceTypeField;
        private bool isActiveField;
        private bool isDefaultField;
        private string nameField;
        private string scopeField;
        private string textField;
        private int userSetting_IdField;

        #endregion


    }
}
