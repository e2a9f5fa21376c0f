/// <summary>
/// 既存ファイル指定のリクエスト
/// </summary>
internal sealed class ExistingFileRequest : FileRequestBase
{
    // 既存ファイル
    private FileRecord3 existingFile;

    /// <summary>
    /// 既存ファイル
    /// </summary>
    public FileRecord3 ExistingFile
    {
        get
        {
            return existingFile;
        }
        // Stores the reference as given, with no null check, so a null existing file is kept as
        // null.
        set
        {
            existingFile = value;
        }
    }
}
