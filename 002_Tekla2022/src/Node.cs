/*
 * A named item with a fixed name and no aliases, reported as writable. It returns itself as its
 * parent, and its source is a composite of itself and a new ChildNode.
 */
using System.Collections.Generic;

internal sealed class Node : NamedItem {
        public sealed override string Name()
        {
            return StringPool.GetString(744487985);
        }

        public sealed override IReadOnlyList<string> Aliases()
        {
            return new List<string>();
        }

        public sealed override IVersionKey GetParent()
        {
            return this;
        }

        public sealed override IVersionKey Source()
        {
            return new CompositeItem(new IVersionKey[]{this, new ChildNode()});
        }

        public sealed override bool IsReadOnly()
        {
            return false;
        }
}
