/// <summary>
/// A flag of a project group or export job: the product that the project belongs to
/// (same numbers as the service's ApplicationTypeEnum), the CAD program, or what a job has to do.
/// </summary>
public enum Flag
{
  CalbedexQA = 1,
  CalbedexBV = 2,
  CalbedexFM = 3,
  CalbedexBP = 4,
  CalbedexFreeBIM = 5,
  Revit = 10,
  Construction = 11,
  Build = 12,
  Special = 13,
  Upload = 20,
  Preview = 21,
  Publish = 22,
  BraroBex = 666
}
