/*
 * Request for building models by ids within a project, answered with ModelResponse.
 */
using System.Collections.Generic;

internal sealed class ModelIdsRequest : RequestBase<ModelResponse> {
    public long ProjectID;
    public List<long> BuildingModelIds;
}
