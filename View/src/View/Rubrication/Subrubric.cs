/*
 * Subrubric leaf of the rubric tree: it holds orgs by id and a back-reference to its parent
 * rubric, and its counts and visibility come straight from that org dictionary.
 */
using System.Collections.Generic;
using System.Windows;

namespace View.Rubrication
{
    public class Subrubric : BaseRubricItem
    {
        public Subrubric(int id, string name, Rubric parentRubric)
        {
            ParentRubric = parentRubric;
            Id = id;
            Name = name;
            OrgsById = new Dictionary<int, Objects.Org>();
        }

        /// <summary>
        /// Children of a subrubric are its orgs, so this always equals OrgsCount.
        /// </summary>
        public override int ChildrenCount
        {
            get { return OrgsById.Count; }
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        /// <summary>Dictionary: Key: OrgId; Value: Org</summary>
        public Dictionary<int, Objects.Org> OrgsById { get; set; }
        public override int OrgsCount
        {
            get
            {
                return OrgsById.Count;
            }
        }
        public Rubric ParentRubric { get; private set; }

        /// <summary>
        /// Collapsed while empty; one org makes it, and so its parent rubric, visible.
        /// </summary>
        public override Visibility UiVisibitily
        {
            get
            {
                if (OrgsById.Count > 0)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }
    }
}
