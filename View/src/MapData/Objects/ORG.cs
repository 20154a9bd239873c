/*
 * Plain data holder of contact and descriptive fields, where MasterOrg and SlaveOrg link a record
 * to one parent and to child records.
 */
namespace MapData.Objects
{
    public class ORG
    {
        public string Description;
        public string Email;
        public string Fax;
        public ORG MasterOrg;

        public string Name;

        public int ObjectId;

        public string Office;

        public int OrgId;

        public string Phone;

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public System.Collections.Generic.List<ORG> SlaveOrg;

        public System.Collections.Generic.List<int> SubrubricsId;

        public string Transport;

        public string WebPage;

        public string WorkTime;
    }
}
