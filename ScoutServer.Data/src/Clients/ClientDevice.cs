/*
 * Holds a client device's identifier, given to the constructor or set later through Id.
 */
using System;

namespace ScoutServer.Data.Clients
{
    public class ClientDevice
    {
        /// <summary>
        /// Leaves id null until Id is assigned.
        /// </summary>
        public ClientDevice()
        {

        }

        public ClientDevice(string set_id)
        {
            id = set_id;
        }

        String id;
        public String Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
