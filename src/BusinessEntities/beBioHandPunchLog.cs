/*
 * Holds one hand-punch log record as a SQLite row. It keeps a local auto-incremented key next to
 * server-side ids for the log and for its attendance session. The constructor gives every field a
 * placeholder: -1 for ids and ChangedBy, the framework base date for both dates, empty strings for
 * details and user, a fixed identifier string, a ten-character operator id, true for IsActive and
 * false for Changed and PreConfirmed. Callers set real values through plain get/set properties,
 * and no property checks or converts what it stores.
 */
using System;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [System.Serializable()]
    public class beBioHandPunchLog
    {
        private long log_IdField;
        private long log_IdElretixField;
        /// <summary>
        /// Nothing in this class sets Changed, so it stays false until a caller flips it.
        /// </summary>
        private bool changedField;
        private long bioHandPunch_IdField;
        private int changedByField;
        private System.DateTime changedDateField;
        private System.DateTime logDateField;
        private string logDetailsField;
        private long attSess_IdElretixField;
        private long attSess_IdField;
        private string logIdentifierField;
        private bool isActiveField;
        private string operatorIdField;
        private string userIdField;
        private bool preConfirmedField;

        public beBioHandPunchLog()
        {
            // -1 is the "no id yet" marker in every id field here. SQLite's auto-increment keys
            // start at 1, so -1 cannot clash with a stored key.
            this.bioHandPunch_IdField = -1;
            this.changedByField = -1;
            // Both dates start at the framework's base date rather than the clock, so an unset
            // date stays one fixed value that callers can recognize.
            this.changedDateField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            this.logDateField = GalroTo.SystemFramework.FrameworkFunctions.baseDate_DateTime;
            this.logDetailsField = string.Empty;
            this.log_IdField = -1;
            this.log_IdElretixField = -1;
            // Each new log carries this identifier unless the caller overrides LogIdentifier.
            this.logIdentifierField = "RSI_DLF_IDENTITY_VERIFIED";
            this.isActiveField = true;
            // The default operator id is a run of ten zeros rather than empty, unlike UserId.
            this.operatorIdField = "0000000000";
            this.userIdField = string.Empty;
            this.attSess_IdElretixField = -1;
            this.attSess_IdField = -1;
            this.preConfirmedField = false;
            this.changedField = false;
        }

        /// <summary>
        /// SQLite assigns Log_Id on insert. The Elretix-suffixed ids hold the matching server-side
        /// ids, separate from the local key.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public long Log_Id
        {
            get { return this.log_IdField; }
            set { this.log_IdField = value; }
        }

        public long Log_IdElretix
        {
            get { return this.log_IdElretixField; }
            set { this.log_IdElretixField = value; }
        }

        public bool Changed
        {
            get { return this.changedField; }
            set { this.changedField = value; }
        }


        public long BioHandPunch_Id
        {
            get { return this.bioHandPunch_IdField; }
            set { this.bioHandPunch_IdField = value; }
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

        public System.DateTime LogDate
        {
            get { return this.logDateField; }
            set { this.logDateField = value; }
        }

        public string LogDetails
        {
            get { return this.logDetailsField; }
            set { this.logDetailsField = value; }
        }

        /// <summary>
        /// The property is spelled AtteSess while its field uses attSess. SQLite column names come
        /// from property names, so renaming the property changes the stored column.
        /// </summary>
        public long AtteSess_IdElretix
        {
            get { return this.attSess_IdElretixField; }
            set { this.attSess_IdElretixField = value; }
        }

        public long AtteSess_Id
        {
            get { return this.attSess_IdField; }
            set { this.attSess_IdField = value; }
        }

        public string LogIdentifier
        {
            get { return this.logIdentifierField; }
            set { this.logIdentifierField = value; }
        }

        public bool IsActive
        {
            get { return this.isActiveField; }
            set { this.isActiveField = value; }
        }

        public string OperatorId
        {
            get { return this.operatorIdField; }
            set { this.operatorIdField = value; }
        }

        public string UserId
        {
            get { return this.userIdField; }
            set { this.userIdField = value; }
        }

        public bool PreConfirmed
        {
            get { return this.preConfirmedField; }
            set { this.preConfirmedField = value; }
        }

    }
}
