/*
 * Holds the route manager's settings. PorogStage, MaxDeltaTime, Differense and IssueGroups read
 * and write the application's stored settings directly, so every instance shares them, while
 * ShowRouteDrops lives only in its own field. InitControlFormulars uses MaxDeltaTime for each
 * formular and IssueGroups to choose between the two issue sets.
 */
using ZalbeNex.Properties;

namespace ZalbeNex.RouteControl
{
	public class RouteManagerSettings
	{
		private const int DefaultDifferense = 10;

		private bool showRouteDrops;

		private int porogStage;

		private int maxDeltaTime;

		private int differense;

		private int issueGroups;

		public bool ShowRouteDrops
		{
			get
			{
				return showRouteDrops;
			}
			set
			{
				showRouteDrops = value;
			}
		}

		public int PorogStage
		{
			get
			{
				return Settings.Default.PorogStage;
			}
			set
			{
				Settings.Default.PorogStage = value;
			}
		}

		public int MaxDeltaTime
		{
			get
			{
				return Settings.Default.MaxDeltaTime;
			}
			set
			{
				Settings.Default.MaxDeltaTime = value;
			}
		}

		public int Differense
		{
			get
			{
				return Settings.Default.Differense;
			}
			set
			{
				Settings.Default.Differense = value;
			}
		}

		public int IssueGroups
		{
			get
			{
				return Settings.Default.IssueGroupsInteger;
			}
			set
			{
				Settings.Default.IssueGroupsInteger = value;
			}
		}
	}
}
