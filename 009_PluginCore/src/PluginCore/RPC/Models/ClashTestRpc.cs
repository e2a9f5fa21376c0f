/*
 * Carries one clash test's summary: name, tolerance, clash counts by status, test type, run
 * status, last run time and the individual results.
 */
using System;
using System.Collections.Generic;

namespace PluginCore.RPC.Models.ClashModels
{
	public class ClashTestResults
	{
		public string TestName;

		public double Tolerance;

		public int TotalClashes;

		/// <summary>
		/// The New, Active, Reviewed, Approved and Resolved counters line up one for one with the
		/// ClashResultStatus members.
		/// </summary>
		public int NewClashes;

		public int ActiveClashes;

		public int ReviewedClashes;

		public int ApprovedClashes;

		public int ResolvedClashes;

		public ClashTestType TestType;

		public ClashTestStatus TestStatus;

		public DateTime LastTimeTestRan;

		public List<ClashResult> ClashResult;
	}
}
