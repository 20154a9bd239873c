/*
 * Internal enum telling whether a profile is absent, a single vehicle profile, or a collection.
 */
namespace Scout.Common.ProfileRepairer
{
    enum ProfileType
    {
        None = 0,
        VehicleProfile = 1,
        VehicleProfileCollection = 2
    }
}
