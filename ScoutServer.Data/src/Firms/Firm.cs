/*
 * Serializable data holder for one firm. It holds identification and contact strings, ManagerId,
 * Rest, three prices each paired with a LessYear variant, and a list of Payment objects.
 */
using System;
using System.Collections.Generic;

namespace ScoutServer.Data.Firms
{
    [Serializable]
    public class Firm
    {
        public int FirmId { get; set; }
        public string Name { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string Fax { get; set; }
        public string Note { get; set; }
        public int ManagerId { get; set; }
        public string ContactFace { get; set; }
        public double Rest { get; set; }
        public double ServerPrice { get; set; }
        public double SimPrice { get; set; }
        public double WebPrice { get; set; }
        public double LessYearServerPrice { get; set; }
        public double LessYearSimPrice { get; set; }
        public double LessYearWebPrice { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new Firm has non-null Payments; the setter replaces the
        /// list reference and accepts null.
        /// </summary>
        List <Payment> payments = new List<Payment> ();
        public List <Payment> Payments 
        {
            get { return payments; }
            set { payments = value; }
        }
    }
}
