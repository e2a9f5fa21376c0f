internal sealed partial class LinkedCollection<T> where T : class
{
    private EntityServiceBase entityService;
    private Matcher matcher;
    /// <summary>
    /// The list is empty when head.next points back to head; Find also stops at any node with a
    /// null value.
    /// </summary>
    private Node head;

    public LinkedCollection(EntityServiceBase entityService, Matcher matcher)
    {
        this.entityService = entityService;
        this.matcher = matcher;
        InitializeHead();
    }

    public bool IsEmpty()
    {
        return head.next == head;
    }

    public void Clear()
    {
        entityService.RefreshEntity(ref head);
    }

    public Node Add(T item)
    {
        return AddNode(head, item);
    }

    /// <summary>
    /// Walks forward from head.next, calling matcher(item, value) until it returns true or a node
    /// with a null value is reached. A miss returns that node, not null, so check GetValue() for
    /// null.
    /// </summary>
    public Node Find(T item)
    {
        Node node = head;
        do
        {
            node = node.next;
            if (node.value == null)
            {
                break;
            }
        }
        while (!matcher(item, node.value));
        return node;
    }

    public Node First()
    {
        return head.next;
    }

    /// <summary>
    /// The node must still be linked with both neighbours set; it is unlinked first and then handed
    /// to RefreshEntity.
    /// </summary>
    public void Remove(Node node)
    {
        node.next.previous = node.previous;
        node.previous.next = node.next;
        entityService.RefreshEntity(ref node);
    }

    public sealed class Node : IEntityLifecycle<Node>
    {
        internal T value;
        internal Node previous;
        internal Node next;

        public T GetValue()
        {
            return value;
        }

        public Node GetPrevious()
        {
            return previous;
        }

        public Node GetNext()
        {
            return next;
        }

        /// <summary>
        /// Load and Save both clear the value and both links.
        /// </summary>
        public void Load(EntityServiceBase service)
        {
            value = default(T);
            previous = null;
            next = null;
        }

        public void Save(EntityServiceBase service)
        {
            value = default(T);
            previous = null;
            next = null;
        }
    }

    public delegate bool Matcher(T first, T second);
}
