/*
 * Describes one operation as a row in the local SQLite store, with a local AutoIncrement key, a
 * separate Elretix id and plain links to a site, job and location.
 */
using System.Xml.Serialization;
using GalroTo.BusinessEntities;
using SQLite;

namespace GalroTo.BusinessEntities
{
    public class beOperation
    {
        #region Constructors
        /// <summary>
        /// Only the two ids and liveScanned are set; Site_Id, idJob, idLocation and Loc_IdElretix
        /// start at 0, the strings at null, and isDirect and isActive at false.
        /// </summary>
        public beOperation()
        {
            oper_IdField = -1;
            oper_IdElretixField = -1;
            liveScanned = false;
        }
        #endregion

        #region Public Properties

        [PrimaryKey]
        [AutoIncrement]
        public long Oper_Id
        {
            get { return this.oper_IdField; }
            set { this.oper_IdField = value; }
        }

        public long Oper_IdElretix
        {
            get { return this.oper_IdElretixField; }
            set { this.oper_IdElretixField = value; }
        }

        public long Site_Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public long idJob { get; set; }

        public long idLocation { get; set; }

        public long Loc_IdElretix { get; set; }

        public bool isDirect { get; set; }

        public bool isActive { get; set; }
        public bool liveScanned { get; set; }

        #endregion

        #region Private Fields

        private long oper_IdField;
        private long oper_IdElretixField;
        #endregion
    }
}
