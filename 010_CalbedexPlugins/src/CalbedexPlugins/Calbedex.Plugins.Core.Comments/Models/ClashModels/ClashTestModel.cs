/*
 * Plain data holder for one clash test's name, tolerance, clash count, type, status and last run
 * time, together with the enums for type and status.
 */
using System;
using Calbedex.Plugins.Core.Comments.Models;

namespace Calbedex.Plugins.Core.Comments.Models.ClashModels;
internal class ClashTestModel
{
    public string TestName;
    public double Tolerance;
    public int TotalClashes;
    public ClashTestTypeModel TestType;
    public ClashTestStatusModel TestStatus;
    /// <summary>
    /// Left unset, this stays DateTime.MinValue, while TestType and TestStatus stay Hard and Idle,
    /// their first members.
    /// </summary>
    public DateTime LastTimeTestRan;
}

internal enum ClashTestTypeModel { Hard, HardConservative, Softclearance, Duplicate }
internal enum ClashTestStatusModel { Idle, Running, CalculationCompleted, ResultingApproved, ClashCommentsReady }
