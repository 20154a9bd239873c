/*
 * Internal contract for collecting orgs: an org count, int-keyed dictionaries of rubrics and orgs,
 * and AddOrg.
 */
using System.Collections.Generic;
using View.Objects;

namespace View.Rubrication
{
    interface IRubricator
    {
        int OrgsCount { get; }
        Dictionary<int, Rubric> RubricsById_Copy { get; }
        Dictionary<int, Objects.Org> OrgsById_Copy { get; }

        void AddOrg(Objects.Org org);
    }
}
