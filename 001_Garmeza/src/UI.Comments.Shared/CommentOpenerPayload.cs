/*
 * Event arguments for a model change over items of type T0, carrying a label, an owner shape, an
 * active flag, added and removed items and clipping planes. ToString puts a resource string before
 * the label.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments.Models;

public sealed class ModelChangeArgs<T0> : EventArgs
{
    public override string ToString()
    {
        return ResourceStrings.LookupString(-337364524) + this.label;
    }

    public string label;

    public ShapeBase? owner;

    public bool isActive;

    public List<T0>? addedItems;

    public List<T0>? removedItems;

    public List<BoxCommentLocationModelClippingPlane>? clippingPlanes;
}
