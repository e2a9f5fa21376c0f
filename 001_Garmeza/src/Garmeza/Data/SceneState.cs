/*
 * Plain mutable scene container whose Scale starts at 1 rather than 0.
 */
using System.Collections.Generic;

internal sealed class SceneState
{
    public List<FormElement> Parts;
    public List<DrawingLoader.Layer> Connections;
    public AffineMatrix Owner;
    public DisplayOptions Layout;
    public double Scale = 1d;
}
