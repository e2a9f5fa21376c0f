using System;
using FluentValidation;

internal sealed class IdFilterProvider : EntityValidator2<IFlagsHolder> {
    // The flags of a project folder are valid for the upload only when they belong to the folder that it goes to.
    public IdFilterProvider(LongId expectedId) {
        IdMatch match = new IdMatch { ExpectedId = expectedId };
        RuleFor(flags => flags.Target).Must(match.MatchesId);
    }

    private sealed class IdMatch {
        public LongId ExpectedId;

        internal bool MatchesId(LongId id) => (long)id == (long)this.ExpectedId;
    }

    [Serializable]
    private sealed class IdMatchCache {
        public static readonly IdMatchCache Instance = new IdMatchCache();
    }
}
