/*
 * Rubric and its shared abstract base: a rubric's counts and visibility are derived on each read
 * from the subrubrics in its dictionary, so they follow orgs added to those subrubrics without any
 * update call.
 */
using System.Collections.Generic;
using System.Windows;

namespace View.Rubrication
{
    public abstract class BaseRubricItem
    {
        public abstract int OrgsCount { get; }
        public abstract int ChildrenCount { get; }
        public abstract Visibility UiVisibitily { get; }
    }
    public class Rubric : BaseRubricItem
    {
        public Rubric(int id, string name)
        {
            Id = id;
            Name = name;
            SubrubricsById = new Dictionary<int, Subrubric>();
        }

        public override int ChildrenCount
        {
            get { return SubrubricsById.Count; }
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// Sums the subrubrics' org counts, so an org in two subrubrics of this rubric counts
        /// twice: subrubrics holding 2 and 1 orgs give 3 even if one org is in both.
        /// </summary>
        public override int OrgsCount
        {
            get
            {
                int count = 0;
                foreach (var subrubric in SubrubricsById.Values)
                {
                    count += subrubric.OrgsCount;
                }
                return count;
            }
        }
        
        /// <summary>Dictionary: Key: SubrubricId; Value: Subrubric</summary>
        public Dictionary<int, Subrubric> SubrubricsById { get; set; }

        /// <summary>
        /// Visible only when at least one subrubric is visible, that is, holds an org; a rubric
        /// with no subrubrics is collapsed.
        /// </summary>
        public override Visibility UiVisibitily
        {
            get
            {
                if (SubrubricsById.Count <= 0)
                {
                    return Visibility.Collapsed;
                }

                bool visible = false;
                foreach (var subrubric in SubrubricsById.Values)
                {
                    visible = visible || subrubric.UiVisibitily == Visibility.Visible;
                }

                if (!visible)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
    }
}
