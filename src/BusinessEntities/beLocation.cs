namespace GalroTo.BusinessEntities
{
    /// <summary>
    /// Location row. Loc_Id is assigned locally; Loc_IdElretix holds the matching id on the other
    /// side.
    /// </summary>
    public class beLocation
    {
        public beLocation()
        {
            liveScanned = false;
        }

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Loc_Id { get; set; }

        public long Loc_IdElretix { get; set; }

        public long Oper_IdElretix { get; set; }

        public string Name { get; set; }

        public bool isActive { get; set; }

        public bool liveScanned { get; set; }
    }
}
