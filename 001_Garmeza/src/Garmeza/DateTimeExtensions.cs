/*
 * Date helpers for Unix seconds, ISO 8601 week numbers, stepping by whole ISO weeks and flooring
 * to a weekday. AddIsoWeeks uses GetIsoWeekNumber to find where one week ends and the next begins.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Globalization;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

internal static class DateTimeExtensions
{
	public static long ToUnixSeconds(this DateTimeOffset value)
	{
		// Ticks divided by 10^7 gives whole seconds since the .NET epoch, and the constant moves
		// zero to the Unix epoch.
		return value.UtcDateTime.Ticks / 10000000L - 62135596800L;
	}

	public static int GetIsoWeekNumber(this DateTime date)
	{
		DayOfWeek dayOfWeek = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(date);
		// Moving Monday to Wednesday ahead three days lands on that ISO week's Thursday or later,
		// so FirstFourDayWeek yields the ISO number. A year-end Monday that would read as week 53
		// becomes week 1.
		if (dayOfWeek >= DayOfWeek.Monday && dayOfWeek <= DayOfWeek.Wednesday)
		{
			date = date.AddDays(3.0);
		}
		return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
	}

	public static DateTime AddIsoWeeks(this DateTime date, int weeks)
	{
		int step = ((weeks <= 0) ? (-1) : 1);
		DateTime dateTime = date;
		int currentWeek = date.GetIsoWeekNumber();
		int count = 0;
		while (count != weeks)
		{
			dateTime = dateTime.AddDays(step);
			int week = dateTime.GetIsoWeekNumber();
			if (week != currentWeek)
			{
				currentWeek = week;
				count += step;
			}
		}
		// The first loop stops on the edge of the target week, which is its Monday when going
		// forward. This walks on to the original weekday without leaving that week, so a Wednesday
		// plus one week reaches Monday, then the next Wednesday.
		while (dateTime.DayOfWeek != date.DayOfWeek)
		{
			DateTime next = dateTime.AddDays(step);
			if (next.GetIsoWeekNumber() != currentWeek)
			{
				break;
			}
			dateTime = next;
		}
		return dateTime;
	}

	public static DateTime FloorToDayOfWeek(this DateTime date, DayOfWeek dayOfWeek)
	{
		DateTime result = date;
		while (result.DayOfWeek != dayOfWeek)
		{
			result = result.AddDays(-1.0);
		}
		return result;
	}
}
