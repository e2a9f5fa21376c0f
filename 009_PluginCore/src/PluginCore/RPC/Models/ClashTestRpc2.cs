/*
 * Defines the clash-test header without its result list, plus enums for test type, test run status
 * and per-result status.
 */
using System;

namespace PluginCore.RPC.Models.ClashModels
{
	public class ClashTestModel
	{
		public string TestName;

		public double Tolerance;

		public int TotalClashes;

		public ClashTestType TestType;

		public ClashTestStatus TestStatus;

		public DateTime LastTimeTestRan;
	}
	public enum ClashTestType
	{
		Hard,
		HardConservative,
		Clearance,
		Duplicate,
		Custom
	}
	public enum ClashTestStatus
	{
		New,
		Old,
		Partial,
		Complete
	}
	/// <summary>
	/// Each member has a matching per-status counter in ClashTestResults.
	/// </summary>
	public enum ClashResultStatus
	{
		New,
		Active,
		Reviewed,
		Approved,
		Resolved
	}
}
