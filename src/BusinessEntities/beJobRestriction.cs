using SQLite;


namespace GalroTo.BusinessEntities
{
    public class beJobRestriction
    {
        /// <summary>
        /// The job id is the key here, kept as inserted, so only one lock row can exist per job,
        /// whatever the employee.
        /// </summary>
        [PrimaryKey]
        public int job_Id { get; set; }

        public string employee_Id { get; set; }

        public bool isLocked { get; set; }

        public bool isActive { get; set; }   

        public beJobRestriction() { }


    }
}
