/*
 * Clash test contract: list test references, run tests, fetch a test by name, page its results by
 * start and count, update results, and open an import window for a clash.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Comments.Models.Clash;

internal interface IClashTestService {
    List<ClashTestReferenceModel> GetClashTestReferences();

    void RunClashTests();

    ClashTestModel GetClashTest(string name);

    List<ClashResultModel> GetClashResults(string name, int start, int count);

    void UpdateClashResult(string name, string value);

    void OpenImportClashWindow(string clashId, string clashName);
}
