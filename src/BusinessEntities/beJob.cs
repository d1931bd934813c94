/*
 * Holds one job as a SQLite row. The constructor sets both ids to -1 and liveScanned to false,
 * while Site_Id, Name, Description and the flags keep the auto-property defaults of 0, null and
 * false.
 */
using SQLite;

namespace GalroTo.BusinessEntities
{
    /// <summary>
    /// This is a local SQLite row for a job. Job_IdElretix stays -1 until a server id is assigned.
    /// </summary>
    public class beJob
    {
        private long job_IdField;
        private long job_IdElretixField;

        public beJob()
        {
            this.job_IdField = -1;
            this.job_IdElretixField = -1;
            this.liveScanned = false;

        }

        [AutoIncrement, PrimaryKey]
        public long Job_Id
        {
            get { return this.job_IdField; }
            set { this.job_IdField = value; }
        }

        public long Job_IdElretix
        {
            get { return this.job_IdElretixField; }
            set { this.job_IdElretixField = value; }
        }

        /// <summary>
        /// An unset Site_Id stays 0, not -1 like the job ids.
        /// </summary>
        public long Site_Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool isDirect { get; set; }

        public bool isActive { get; set; }

        public bool liveScanned { get; set; }

    }
}
