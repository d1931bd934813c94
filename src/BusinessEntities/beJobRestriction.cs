using SQLite;


namespace GalroTo.BusinessEntities
{
    public class beJobRestriction
    {
        /// <summary>
        /// The job id is the auto-increment key here, so only one lock row can exist per job,
        /// whatever the employee.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int job_Id { get; set; }

        public string employee_Id { get; set; }

        public bool isLocked { get; set; }

        public bool isActive { get; set; }   

        public beJobRestriction() { }


    }
}
