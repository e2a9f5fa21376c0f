/*
 * Plain data for one clash test: its name, tolerance, clash count, test type, status and when it
 * last ran.
 */
using System;

namespace Calbedex.Plugins.Core.Comments.Models.ClashModels
{
    internal class ClashTestModel
    {
        public string TestName;
        public double Tolerance;
        public int TotalClashes;
        public Types.ClashCollectionTypeEnum TestType;
        public Types.ClashTestStatusEnum TestStatus;
        public DateTime LastTimeTestRan;
    }
}
