/// <summary>
/// 建物情報の変換処理
/// </summary>
internal static class BuildingInfoMapper
{
    /// <summary>
    /// 建物情報をドキュメント情報に変換する
    /// </summary>
    /// <param name="info">建物情報</param>
    /// <returns>ドキュメント情報（建物情報がnullの場合はnull）</returns>
    public static Document ToBuildingDto(this FmApiClient.FmBuildingInfo info)
    {
        // As an extension method it may be called on null, so a null building yields null instead
        // of throwing.
        if (info == null)
        {
            return null;
        }

        Document document = new Document();
        // Location becomes the title, estate the author, address the subject, MasterId the page
        // count and BimBuildingBaseId the modified ticks.
        document.SetTitle(info.Location);
        document.SetAuthor(info.Estate);
        document.Name = info.Name;
        document.SetSubject(info.Address);
        document.SetPageCount(info.MasterId);
        document.SetModifiedTicks(info.BimBuildingBaseId);
        return document;
    }
}
