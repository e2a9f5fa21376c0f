/*
 * Three mutable holders of two, three or four double components, each a read/write property over a
 * private field that starts at 0.
 */
namespace Calbedex.Plugins.Core.RPC
{
  /// <summary>
  /// The components are independent: nothing validates or normalizes them, so any double, NaN
  /// included, is kept as set.
  /// </summary>
  public class DoubleFour
  {
    double _X;
    double _Y;
    double _Z;
    double _W;

    public double X { get => _X; set => _X = value; }
    public double Y { get => _Y; set => _Y = value; }
    public double Z { get => _Z; set => _Z = value; }
    public double W { get => _W; set => _W = value; }
  }

  public class DoubleThree
  {
    double _X;
    double _Y;
    double _Z;

    public double X { get => _X; set => _X = value; }
    public double Y { get => _Y; set => _Y = value; }
    public double Z { get => _Z; set => _Z = value; }
  }

  public class DoubleTwo
  {
    double _X;
    double _Y;

    public double X { get => _X; set => _X = value; }
    public double Y { get => _Y; set => _Y = value; }
  }
}
