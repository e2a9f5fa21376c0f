/*
 * Static entry point for plugin-wide services. It holds a process-wide enabled flag, sends trace
 * messages to GlobalErrorHandler message boxes, and forwards exception-log subscriptions. It
 * publishes results by filling a new PolygonTag through ConversionExtensions.AssignResults and
 * inserting it with ApplicationFacade.InsertObject under the given section and notification level.
 */
using System;
using System.Collections.Generic;

internal sealed class PluginRuntime
{
	/// <summary>
	/// Shared by all callers and false until SetEnabled is called; no method in this class checks
	/// it before tracing or publishing.
	/// </summary>
	private static bool enabled;

	public static bool IsEnabled() => enabled;

	public static void SetEnabled(bool value) => enabled = value;

	/// <summary>
	/// Info messages are shown through GlobalErrorHandler's error message box call.
	/// </summary>
	public static void TraceInfo(string message)
		=> GlobalErrorHandler.TeklaMessageBoxShowError(message);

	public static void TraceWarning(string message)
		=> GlobalErrorHandler.TeklaMessageBoxShowWarning(message);

	public static void SubscribeListener(Action<System.Reflection.MethodBase, string> subscription)
		=> GlobalErrorHandler.SubscribeOnLogExceptionEvent(subscription);

	public static void Publish(string name, string plSection,
		Dictionary<string, string[]> tags, NotificationLevelEnum notificationLevel)
	{
		var tag = new PolygonTag();
		ConversionExtensions.AssignResults(tag, name, tags);

		// The tag is fully populated before insertion; the two Publish overloads differ only in
		// which AssignResults overload fills it.
		ApplicationFacade.InsertObject(notificationLevel, tag, plSection, false);
	}

	public static void Publish(List<Shape> shapes, List<BoundsCalculator.Controller> controllers, string plSection,
		NotificationLevelEnum notificationLevel)
	{
		var tag = new PolygonTag();
		ConversionExtensions.AssignResults(tag, shapes, controllers);

		ApplicationFacade.InsertObject(notificationLevel, tag, plSection, false);
	}

	/// <summary>
	/// Checks if the tag matches the collection of shapes
	/// </summary>
	/// <param name="tag">Tag.</param>
	/// <param name="shapes">Collection of shapes.</param>
	/// <returns>True if the tag matches the collection of shapes</returns>
	public static bool MatchesFilter(string tag, List<Shape> shapes) => ShapeMatcher.Match(tag, shapes);
}
