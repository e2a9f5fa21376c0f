/*
 * Plain data holder for one clash test: its name, kind, status, numeric tolerance, clash count and
 * the time it last ran.
 */
using System;

namespace Calbedex.Plugins.Core.Comments.Models.ClashModels
{
    internal class ClashTestModel
    {
        public string TestName;
        public ClashTestKind TestType;
        public ClashTestStatus TestStatus;
        public double Tolerance;
        public int TotalClashes;
        public DateTime LastTimeTestRan;
    }
}
