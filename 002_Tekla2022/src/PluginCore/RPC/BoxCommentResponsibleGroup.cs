/*
 * Describes a responsible group: its type, numeric ID, name and category, the list of
 * BoxReviewFlowResponsible entries under it, and a ShowWarning flag.
 */
using System;
using System.Collections.Generic;
namespace PluginCore.RPC;

public class BoxCommentResponsibleGroup
{
	private BoxCommentResponsibleEnum type;

	/// <summary>
	/// Not nullable, unlike the site user ID in BoxReviewFlowResponsible, so an unset ID reads as
	/// 0.
	/// </summary>
	private int id;

	private string name;

	private string category;

	/// <summary>
	/// Starts as null until a list is assigned; the setter keeps the caller's list instance.
	/// </summary>
	private List<BoxReviewFlowResponsible> responsibles;

	private bool showWarning;

	public BoxCommentResponsibleEnum Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	public int ID
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public string Category
	{
		get
		{
			return category;
		}
		set
		{
			category = value;
		}
	}

	public List<BoxReviewFlowResponsible> Responsibles
	{
		get
		{
			return responsibles;
		}
		set
		{
			responsibles = value;
		}
	}

	public bool ShowWarning
	{
		get
		{
			return showWarning;
		}
		set
		{
			showWarning = value;
		}
	}
}
