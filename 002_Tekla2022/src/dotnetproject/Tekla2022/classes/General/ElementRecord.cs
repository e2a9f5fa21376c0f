/// <summary>
/// Holds a mutable set of values describing one element: text fields, an active flag, optional
/// weight and score, three optional Vector32 values and a DrawingKind owner. No accessor validates
/// or derives anything. Each getter returns its field and each setter overwrites it. Some members
/// are properties and others are Get/Set method pairs, so callers must use whichever form a member
/// has.
/// </summary>
public sealed class ElementRecord {
  private string title;
  private string subtitle;
  private string code;
  private string name;
  private bool   active;
  /// <summary>
  /// Nullable, like score, so a caller can store "no value". Nothing here replaces null with a
  /// default.
  /// </summary>
  private double? weight;
  private Vector32? startValue;
  private Vector32? endValue;
  private Vector32? limitValue;
  private string note;
  private string memo;
  private DrawingKind owner;
  private double? score;

  public string GetTitle() => title;

  public void SetTitle(string value) {
    title = value;
  }

  public string Subtitle { get => subtitle; set => subtitle = value; }

  public string Code { get => code; set => code = value; }

  public string Name { get => name; set => name = value; }

  public bool GetActive() => active;

  public void SetActive(bool value) {
    active = value;
  }

  public double? GetWeight() => weight;

  public void SetWeight(double? value) {
    weight = value;
  }

  public Vector32? StartValue { get => startValue; set => startValue = value; }

  public Vector32? EndValue { get => endValue; set => endValue = value; }

  public Vector32? LimitValue { get => limitValue; set => limitValue = value; }

  public string Note { get => note; set => note = value; }

  public string GetMemo() => memo;

  public void SetMemo(string value) {
    memo = value;
  }

  public DrawingKind GetOwner() => owner;

  public void SetOwner(DrawingKind value) {
    owner = value;
  }

  public double? GetScore() => score;

  public void SetScore(double? value) {
    score = value;
  }
}
