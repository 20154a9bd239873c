/*
 * Describes a logged-in session through its instance id, login time and client.
 */
using System;
using ScoutServer.Data.Clients;

namespace ScoutServer.Data.Interfaces
{
    public interface IClientIdentity
    {
        string InstanceId { get; set; }
        DateTime LoginTime { get; set; }
        Client Client { get; set; }
    }
}
