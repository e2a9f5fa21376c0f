/*
 * Holds one drawing style as plain mutable state: a name exposed as a property, plus a
 * description, optional scale, label, code and Layer2 reached through get/set method pairs. No
 * member checks or changes values, so each setter stores exactly what it receives.
 */
using FluentValidation;
using FluentValidation.Results;
using Tekla.Structures;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;

public sealed class DrawingStyle
{
  private string name;
  private string description;
  /// <summary>
  /// Nullable, so a style can carry no scale at all; GetScale then returns null rather than zero.
  /// </summary>
  private double? scale;
  private string label;
  private string code;
  private Layer2 layer;
  public string Name { get { return name; } set { name = value; } }
  public string GetDescription() { return description; }
  public void SetDescription(string value) { description = value; }
  public double? GetScale() { return scale; }
  public void SetScale(double? value) { scale = value; }
  public string GetLabel() { return label; }
  public void SetLabel(string value) { label = value; }
  public string GetCode() { return code; }
  public void SetCode(string value) { code = value; }
  public Layer2 GetLayer() { return layer; }
  public void SetLayer(Layer2 value) { layer = value; }
}
