internal sealed partial class IntrusiveList<T> where T : class
{
    public IntrusiveList(EntityStoreBase aAllocatorInstance, IntrusiveList<T>.ValueMatcher matcher)
    {
        this.m_Allocator = aAllocatorInstance;
        this.m_matcher = matcher;
        this.Initialize();
    }

    public bool IsEmpty()
    {
        // Head is a sentinel in a circular list, so the list is empty exactly when Head links back
        // to itself.
        return this.Head.Next == this.Head;
    }

    public void Clear()
    {
        this.m_Allocator.Update<IntrusiveList<T>.Node>(ref this.Head);
    }

    public IntrusiveList<T>.Node Add(T aItem)
    {
        return this.Insert(this.Head, aItem);
    }

    public IntrusiveList<T>.Node Find(T aItem)
    {
        // The walk stops at the first match or at a node whose Value is null, such as a Head
        // holding no value. When nothing matches, the returned node is that null-valued one, so
        // callers must check GetValue() rather than the node for null.
        IntrusiveList<T>.Node node = this.Head;
        while ((node = node.Next).Value != null)
        {
            if (this.m_matcher(aItem, node.Value))
            {
                break;
            }
        }

        return node;
    }

    public IntrusiveList<T>.Node First()
    {
        return this.Head.Next;
    }

    public void Remove(IntrusiveList<T>.Node aNode)
    {
        // Both neighbours are relinked before the node goes back to the allocator, so aNode must
        // still be linked into this list.
        aNode.Next.Previous = aNode.Previous;
        aNode.Previous.Next = aNode.Next;
        this.m_Allocator.Update<IntrusiveList<T>.Node>(ref aNode);
    }

    private EntityStoreBase m_Allocator;

    private IntrusiveList<T>.ValueMatcher m_matcher;

    private IntrusiveList<T>.Node Head;

    public delegate bool ValueMatcher(T aItem1, T aItem2);

    public sealed class Node : IEntity<IntrusiveList<T>.Node>
    {
        internal T Value;

        internal IntrusiveList<T>.Node Previous;

        internal IntrusiveList<T>.Node Next;

        public T GetValue()
        {
            return this.Value;
        }

        public IntrusiveList<T>.Node GetPrevious()
        {
            return this.Previous;
        }

        public IntrusiveList<T>.Node GetNext()
        {
            return this.Next;
        }

        /// <summary>
        /// Store and Restore both drop the value and the links, so a node going into or out of the
        /// store keeps no references.
        /// </summary>
        public void Store(EntityStoreBase allocator)
        {
            this.Value = default(T);
            this.Previous = null;
            this.Next = null;
        }

        public void Restore(EntityStoreBase allocator)
        {
            this.Value = default(T);
            this.Previous = null;
            this.Next = null;
        }
    }
}
