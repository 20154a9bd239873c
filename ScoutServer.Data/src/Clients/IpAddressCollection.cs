using System;
using System.Collections;
using System.Net;

namespace ScoutServer.Data.Clients
{
    [Serializable()]
    public class IpAddressCollection : CollectionBase
    {
        /// <summary>
        /// List.Add goes through CollectionBase, which rejects null with ArgumentNullException.
        /// </summary>
        public string Add(string value)
        {
            List.Add(value);
            return value;
        }

        public void AddRange(string[] values)
        {
            foreach (string item in values)
            {
                Add(item);
            }
        }

        public bool Contains(string value)
        {
            return List.Contains(value);
        }

        public int IndexOf(string value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, string value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// CollectionBase's List.Remove throws ArgumentException when the value is not in the list.
        /// </summary>
        public void Remove(string value)
        {
            List.Remove(value);

        }

        public string this[int index]
        {
            get
            {
                return List[index] as string;
            }
        }

        public bool CheckIP(IPAddress ipAddress)
        {
            bool ipok = false;

            string ip = ipAddress.ToString();

            foreach (string item in this)
            {
                if (ip == item)
                {
                    ipok = true;
                    break;
                }
            }

            return ipok;
        }
    }
}
