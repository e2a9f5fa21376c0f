/*
 * Pairs a clash test name with its Guid for listing tests.
 */
using System;

namespace Calbedex.Plugins.Core.Comments.Models.Clash {
    internal class ClashTestReferenceModel {
        public string Name;
        public Guid Guid;
    }
}
