/// <summary>

/// A node in a circular linked list of elements.

/// </summary>

internal sealed class LinkedNode

{

    /// <summary>

    /// The element held by this node.

    /// </summary>

    public Element2 Item;



    /// <summary>

    /// The previous node in the list.

    /// </summary>

    public LinkedNode Previous;



    /// <summary>

    /// The next node in the list.

    /// </summary>

    public LinkedNode Next;



    /// <summary>

    /// The placed element that this node belongs to.

    /// </summary>

    public PlacedElement Group;



    /// <summary>

    /// The link anchored at this node, if any.

    /// </summary>

    public Link Anchor;



    public LinkedNode(Element2 item, PlacedElement group)

    {

        Item = item;

        Group = group;

        Previous = this;

        Next = this;

        Anchor = null;

    }

}
