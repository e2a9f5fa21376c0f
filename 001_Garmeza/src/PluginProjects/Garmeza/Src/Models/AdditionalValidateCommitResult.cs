/*
 * Turns upload results into a QueryParameters with ids and names cleared and three lists that pair
 * each file guid with its error, warning and server error, in input order.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System.Collections.Generic;
using System.Linq;

internal static class UploadRequestMapper {
    internal static QueryParameters ToUploadRequest(this List<UploadFileResult> results) {
        QueryParameters request = new QueryParameters();
        request.SetIds(null);
        request.SetNames(null);

        request.SetHeaders(results.Select(result => new KeyValueStringString(
            result.FileGuid,
            result.Error
        )).ToList());

        request.SetQueryParams(results.Select(result => new KeyValueStringString(
            result.FileGuid,
            result.Warning
        )).ToList());

        request.SetFormFields(results.Select(result => new KeyValueStringString(
            result.FileGuid,
            result.ServerError
        )).ToList());

        // The label is the first result's server error, or null for an empty list.
        request.SetLabel(results.Select(result => result.ServerError).FirstOrDefault());

        return request;
    }
}
