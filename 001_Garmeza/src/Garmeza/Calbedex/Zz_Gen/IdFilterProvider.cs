using System;

internal sealed class IdFilterProvider : EntityValidator2<IFlagsHolder> {
    private sealed class IdMatch {
        public LongId ExpectedId;

        internal bool MatchesId(LongId id) => (long)id == (long)this.ExpectedId;
    }

    [Serializable]
    private sealed class IdMatchCache {
        public static readonly IdMatchCache Instance = new IdMatchCache();
    }
}
