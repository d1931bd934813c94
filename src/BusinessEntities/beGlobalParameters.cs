/*
 * Holds one named global parameter as a SQLite row, keyed locally by an auto-incremented id, with
 * a separate slot for the server id. A parameter is described by Scope, Name and Description,
 * holds its value in Text, and also carries InterfaceType, ListOrder and IsActive. The constructor
 * sets the ids and ChangedBy to -1, the strings to empty, InterfaceType to "Text", ListOrder to 0
 * and IsActive to true.
 */
using System;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [System.Serializable()]
    public class beGlobalParameters
    {
        private int global_IdField;
        private int global_IdElretixField;
        private string scopeField;
        private string nameField;
        private string descriptionField;
        private string textField;
        private string interfaceTypeField;
        /// <summary>
        /// ListOrder defaults to 0, so parameters whose order is never set all tie at the front of
        /// an ascending sort.
        /// </summary>
        private int listOrderField;
        private bool isActiveField;
        private int changedByField;
        private System.DateTime changedDateField;

        public beGlobalParameters()
        {
            // -1 in both ids marks an instance that is stored neither locally nor on the server.
            this.global_IdField = -1;
            this.global_IdElretixField = -1;
            this.scopeField = string.Empty;
            this.nameField = string.Empty;
            this.descriptionField = string.Empty;
            this.textField = string.Empty;
            // Nothing here checks InterfaceType against a fixed set, so any string is accepted;
            // new instances start as "Text".
            this.interfaceTypeField = "Text";
            this.listOrderField = 0;
            this.isActiveField = true;
            this.changedByField = -1;
            // Unlike beBioHandPunchLog, the change date defaults to the local clock when the
            // instance is built, so each new instance carries its own creation time.
            this.changedDateField = DateTime.Now;
        }

        /// <summary>
        /// Global_Id is the local key. Global_IdElretix holds the server id and stays -1 until it is
        /// set.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int Global_Id
        {
            get { return this.global_IdField; }
            set { this.global_IdField = value; }
        }

        public int Global_IdElretix
        {
            get { return this.global_IdElretixField; }
            set { this.global_IdElretixField = value; }
        }

        public string Scope
        {
            get { return this.scopeField; }
            set { this.scopeField = value; }
        }

        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        public string Text
        {
            get { return this.textField; }
            set { this.textField = value; }
        }

        public string InterfaceType
        {
            get { return this.interfaceTypeField; }
            set { this.interfaceTypeField = value; }
        }

        public int ListOrder
        {
            get { return this.listOrderField; }
            set { this.listOrderField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }

        public int ChangedBy
        {
            get { return this.changedByField; }
            set { this.changedByField = value; }
        }

        public System.DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; }
        }
    }
}
