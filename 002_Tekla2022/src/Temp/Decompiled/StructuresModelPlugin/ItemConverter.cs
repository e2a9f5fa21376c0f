/*
 * Builds a TextPair for each settings entry, with the host as the first text and the port as the
 * second, in input order.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class ItemConverter
{
	public readonly List<TextPair> Items;

	public ItemConverter(List<PluginSettings2> settings)
	{
		// ToList runs the projection once, here in the constructor.
		Items = settings.Select((PluginSettings2 item) =>
		{
			TextPair pair = new TextPair();
			pair.SetFirstText(item.GetHost());
			pair.SetSecondText(item.GetPort());
			return pair;
		}).ToList();
	}
}
