// ReSharper disable All


internal static class ViewLevelMapper
{
    public static ServerEntry ToLevelInfo(this BuildingApiClient.ViewLevel self)
    {
        if (self == null)
            return null;
        var entry = new ServerEntry
        {
            Name = self.Name
        };
        entry.SetDescription(self.ExternalID);
        entry.SetTimeout(self.Elevation);
        entry.SetHost(self.DefaultDrawingName);
        entry.SetPath(self.DefaultDrawingExternalID);
        entry.SetOwner(LevelUserTypeExtensions.ToLevelKind(self.UserType));
        return entry;
    }
}
