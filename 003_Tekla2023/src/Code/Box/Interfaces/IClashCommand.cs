/*
 * Declares internal clash operations: listing clash tests, selecting one, reading a test's
 * metadata by id, and fetching the results for an index range.
 */
using PluginCore.RPC.Models;
using System.Collections.Generic;
using PluginCore.RPC.Models.ClashModels;

namespace PluginCore.Interfaces
{
    interface IClashCommand
    {
        List<ClashTests> GetClashTests();

        void SelectClashTest();

        ClashTestModel GetClashTestMetaData(string clashID);

        List<ClashResultModel> GetBatchClashResult(string clashID, int startIndex, int endIndex);
    }
}
