#nullable disable
/// <summary>
/// The upload data of a model file: the upload slot it goes to, the file's name and external id,
/// the selected geometry, the bounding volume and the DBE data (see UploadInfoMapper).
/// </summary>
public sealed class Dataset
{
  // upload slot guid
  public string UploadSlotGuid;
  // file name
  public string FileName;
  // file external id
  public string FileExternalId;
  private string geometrySelection;
  private string boundingVolume;
  private byte[] dbeData;

  // the dataset goes under its file name
  public string Name => this.FileName;

  public string GetGeometrySelection() => this.geometrySelection;

  public void SetGeometrySelection(string value) => this.geometrySelection = value;

  public string GetBoundingVolume() => this.boundingVolume;

  public void SetBoundingVolume(string value) => this.boundingVolume = value;

  public byte[] GetDbeData() => this.dbeData;

  public void SetDbeData(byte[] value) => this.dbeData = value;
}
