/// <summary>
/// Answer of the service to a bid for exporting BIM packages (IProjectRepository.GetCategory).
/// </summary>
public enum Category
{
	BidSent,
	BidIgnoredUploadInProgress,
	BidNewPackage,
	BidUnknownPackages,
}
