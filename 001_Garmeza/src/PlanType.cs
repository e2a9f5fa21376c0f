/*
 * Values are not contiguous (Elevation is 5, then Section is 20), so casting ints between 6 and 19
 * yields unnamed values.
 */
using System.Web;

public enum PlanType
{
	Drawing=0,
	FloorPlan=1,
	CeilingPlan=2,
	EngineeringPlan=3,
	AreaPlan=4,
	Elevation=5,
	Section=20,
	Detail=21,
	Sheet=30,
	Document=40,
}
