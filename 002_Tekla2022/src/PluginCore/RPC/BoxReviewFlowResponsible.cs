/*
 * Describes one responsible entry inside a group: a flag for a specific person, primary and
 * secondary display text, an optional site user, the owning group's ID, company, email and a
 * project-planning-manager flag.
 */
namespace PluginCore.RPC;

public class BoxReviewFlowResponsible
{
	private bool isSpecificPersonInGroup;

	private string primaryText;

	private string secondaryText;

	/// <summary>
	/// Nullable, so an entry with no site user keeps null here.
	/// </summary>
	private int? siteUserID;

	/// <summary>
	/// Not nullable, so every entry carries a group ID, which reads as 0 when never set.
	/// </summary>
	private int groupID;

	private string company;

	private string email;

	/// <summary>
	/// Defaults to false when never assigned, like IsSpecificPersonInGroup.
	/// </summary>
	private bool isProjectPlanningManager;

	public bool IsSpecificPersonInGroup
	{
		get
		{
			return isSpecificPersonInGroup;
		}
		set
		{
			isSpecificPersonInGroup = value;
		}
	}

	public string PrimaryText
	{
		get
		{
			return primaryText;
		}
		set
		{
			primaryText = value;
		}
	}

	public string SecondaryText
	{
		get
		{
			return secondaryText;
		}
		set
		{
			secondaryText = value;
		}
	}

	public int? SiteUserID
	{
		get
		{
			return siteUserID;
		}
		set
		{
			siteUserID = value;
		}
	}

	public int GroupID
	{
		get
		{
			return groupID;
		}
		set
		{
			groupID = value;
		}
	}

	public string Company
	{
		get
		{
			return company;
		}
		set
		{
			company = value;
		}
	}

	public string Email
	{
		get
		{
			return email;
		}
		set
		{
			email = value;
		}
	}

	public bool IsProjectPlanningManager
	{
		get
		{
			return isProjectPlanningManager;
		}
		set
		{
			isProjectPlanningManager = value;
		}
	}
}
