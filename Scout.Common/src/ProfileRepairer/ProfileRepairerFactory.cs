/*
 * Chooses a Repairer for a criterion string, judged only by how it starts and ends: a profile file
 * path, inline profile XML, or a collection XML file path.
 */
using System;

namespace Scout.Common.ProfileRepairer
{
    public class ProfileRepairerFactory
    {
        public static Repairer CreateRepairer(string criterion)
        {
            var type = DefineProfileType(criterion);

            Repairer repairer = null;

            switch (type)
            {
                case ProfileType.VehicleProfile:
                    repairer = new VehicleProfileRepairer(criterion);
                    break;
                case ProfileType.VehicleProfileCollection:
                    repairer = new VehicleProfileCollectionRepairer(criterion);
                    break;
            }

            // Stays null when DefineProfileType yields None, so callers must check it before
            // calling Repair.
            return repairer;
        }

        private static ProfileType DefineProfileType(string criterion)
        {
            var type = ProfileType.None;

            if (criterion.EndsWith("profile") || criterion.StartsWith("<"))
            {
                type = ProfileType.VehicleProfile;
            }

            // This test runs after the profile test, so it wins: "<...xml" becomes a collection.
            // Matching is case-sensitive, so "a.PROFILE" yields None.
            if (criterion.EndsWith("xml"))
            {
                type = ProfileType.VehicleProfileCollection;
            }

            return type;
        }
    }
}
