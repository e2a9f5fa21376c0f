/*
 * Mutable state for one file transfer: byte counts, offset, etag, token and destination, stored
 * through get/set pairs. No check ties bytesSent or offset to totalBytes.
 */
#nullable disable
internal sealed class FileTransferInfo
{
  /// <summary>
  /// The setters accept any long, negative values included, so the relation between these counts is
  /// left to callers.
  /// </summary>
  private long totalBytes;
  private long bytesSent;
  private string etag;
  private long offset;
  private string token;
  private string destination;

  public long GetTotalBytes() => this.totalBytes;

  public void SetTotalBytes(long value) => this.totalBytes = value;

  public long GetBytesSent() => this.bytesSent;

  public void SetBytesSent(long value) => this.bytesSent = value;

  public string GetEtag() => this.etag;

  public void SetEtag(string value) => this.etag = value;

  public long GetOffset() => this.offset;

  public void SetOffset(long value) => this.offset = value;

  public string GetToken() => this.token;

  public void SetToken(string value) => this.token = value;

  public string GetDestination() => this.destination;

  public void SetDestination(string value) => this.destination = value;
}
