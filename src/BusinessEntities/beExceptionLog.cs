/*
 * Holds one logged exception as a row for the local SQLite store: an auto-assigned key, the time
 * it was recorded, the message and the method it came from. The class is a plain property bag with
 * the Serializable attribute and SQLite key attributes, and has no logic of its own.
 */
using System;
using System.Xml.Serialization;
using GalroTo.BusinessEntities;
using SQLite;

namespace GalroTo.BusinessEntities
{
    [Serializable()]
    public class beExceptionLog
    {
        #region Constructors
        /// <summary>
        /// Starts the key at -1, below the positive keys SQLite assigns to AutoIncrement rows,
        /// stamps the local time of creation and sets both strings empty so readers never see null.
        /// </summary>
        public beExceptionLog()
        {
            exception_IdField = -1;
            changedDateField = System.DateTime.Now;
            methodField = string.Empty;
            exceptionMessageField = string.Empty;
        }

        #endregion

        #region Public Properties

        [AutoIncrement]
        [PrimaryKey]
        public int Exception_Id
        {
            get { return this.exception_IdField; }
            set { this.exception_IdField = value; }
        }

        public DateTime ChangedDate
        {
            get { return this.changedDateField; }
            set { this.changedDateField = value; }
        }

        public string ExceptionMessage
        {
            get { return this.exceptionMessageField; }
            set { this.exceptionMessageField = value; }
        }

        public string Method
        {
            get { return this.methodField; }
            set { this.methodField = value; }
        }
        
        #endregion

        #region Private Fields

        private int exception_IdField;
        private DateTime changedDateField;
        private string exceptionMessageField;
        private string methodField;

        #endregion
    }
}
