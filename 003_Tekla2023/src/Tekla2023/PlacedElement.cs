/*
 * Bundles mutable public fields for one placed element, with a parent link; only the contour kind
 * starts non-default, from new Contour(0).
 */
using System;

using System.Collections.Generic;




internal sealed class PlacedElement

{

    public int Index;



    public PlacedElement Parent;



    public TreeNode StartPoint;



    public TreeNode EndPoint;



    public LinkedNode Segment;



    public SectionProfile Profile;



    public SurfaceMaterial Material;



    public bool IsHidden;



    public List<int> Indices;



    public Contour Kind = new Contour(0);



    public PlacedElement()

    {
    }
}
