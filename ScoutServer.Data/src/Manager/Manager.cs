/*
 * Plain data holder for a manager's id, name parts, phone and note, with no behaviour beyond its
 * auto-properties and a parameterless constructor.
 */
namespace ScoutServer.Data.Manager
{
    public class Manager
    {
        public int ManagerId
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Surname
        {
            get;
            set;
        }

        public string Patronymic
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }

        public string Note
        {
            get;
            set;
        }

        public Manager()
        {
        }
    }
}
