using System.Collections.Generic;

internal sealed class Node : NamedEntity {
        public sealed override string GetVersion()
        {
            return StringPool.GetString(744487985);
        }

        public sealed override IReadOnlyList<string> GetTags()
        {
            return new List<string>();
        }

        public sealed override IVersionToken Next()
        {
            return this;
        }

        public sealed override IVersionToken CreateWithValue()
        {
            return new CompositeItem(new IVersionToken[]{this, new LeafNode()});
        }

        public sealed override bool IsNewer()
        {
            return false;
        }
}
