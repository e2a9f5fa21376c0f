/*
 * Stores a plugin's order, label and tooltip behind get and set methods and extends
 * Plugin_AbstractData; the setters keep values exactly as given.
 */
using Calbedex.Plugins.Core.Shared.Models;

public sealed class PluginSettings : Plugin_AbstractData
{
	private int order;

	private string label;

	private string tooltip;

	public int GetOrder()
	{
		return order;
	}

	public void SetOrder(int value)
	{
		order = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetTooltip()
	{
		return tooltip;
	}

	public void SetTooltip(string value)
	{
		tooltip = value;
	}
}
