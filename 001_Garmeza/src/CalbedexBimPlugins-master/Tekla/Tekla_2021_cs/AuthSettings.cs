#nullable disable
/// <summary>
/// The drawing that a document is attached to: its name, number and external id
/// (DrawingInfoExtensions.ToDrawingModel fills it from the service's DrawingInfo).
/// </summary>
public sealed class AuthSettings
{
  private string firstValue;
  private string secondValue;
  private string thirdValue;

  public string GetFirstValue() => this.firstValue;

  public void SetFirstValue(string value) => this.firstValue = value;

  public string GetSecondValue() => this.secondValue;

  public void SetSecondValue(string value) => this.secondValue = value;

  public string GetThirdValue() => this.thirdValue;

  public void SetThirdValue(string value) => this.thirdValue = value;
}
