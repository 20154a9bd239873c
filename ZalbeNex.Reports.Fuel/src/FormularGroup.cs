/*
 * Pairs a group number with a list of Formular items that starts empty.
 */
using System.Collections.Generic;

namespace ZalbeNex.Reports.Fuel
{
    public class FormularGroup
    {
        public FormularGroup()
        {
            Formulars = new List<Formular>();
        }

        public int Group { get; set; }

        public List<Formular> Formulars { get; set; }
    }
}
