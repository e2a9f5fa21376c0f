/*
 * Data shapes for clash tests: a test's settings and last-run summary, a name-and-Guid reference
 * to a test, and enums for test type, test status and the review status of results. The classes
 * only carry values, and nothing here checks them.
 */
using System;

namespace Calbedex.Plugins.Core.Comments.Models.Clash
{
    internal enum ClashResultStatus
    {
        New = 0,
        Active = 1,
        Reviewed = 2,
        Approved = 3,
        Resolved = 4,
    }

    internal class ClashTestModel
    {
        public string TestName;
        public double Tolerance;
        public int TotalClashes;
        public ClashTestType TestType;
        public ClashTestStatus TestStatus;
        public DateTime LastTimeTestRan;
    }

    internal class ClashTestReferenceModel
    {
        public string Name;
        public Guid Guid;
    }

    internal enum ClashTestStatus
    {
        New = 0,
        Old = 1,
        Partial = 2,
        Complete = 3,
    }

    internal enum ClashTestType
    {
        Hard = 0,
        HardConservative = 1,
        Clearance = 2,
        Duplicate = 3,
        Custom = 4,
    }
}
