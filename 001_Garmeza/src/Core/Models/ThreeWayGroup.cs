/*
 * Holds three lists of the same element type.
 */
using System.Collections.Generic;

internal sealed class ThreeWayGroup<T> {
    public List<T> First;
    public List<T> Second;
    public List<T> Third;
}
