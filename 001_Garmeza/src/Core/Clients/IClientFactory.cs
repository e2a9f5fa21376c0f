/// <summary>
/// Creates the files, items, list, resource and CAD clients, each configured by an authentication
/// type.
/// </summary>
internal interface IClientFactory {
    IFilesClient CreateClient1(AuthType authType);

    IItemsClient CreateItemsClient(AuthType authType);

    IItemClient CreateListClient(AuthType authType);

    IResourceClient CreateResourceClient(AuthType authType);

    ICadClient CreateCadClient(AuthType authType);
}
