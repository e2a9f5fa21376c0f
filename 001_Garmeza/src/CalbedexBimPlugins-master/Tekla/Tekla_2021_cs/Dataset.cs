#nullable disable
/// <summary>
/// The upload data of a model file: the upload slot it goes to, the file's name and external id,
/// the selected geometry, the bounding volume and the DBE data (see UploadInfoMapper).
/// </summary>
public sealed class Dataset
{
  // upload slot guid
  public string tib;
  // file name
  public string tic;
  // file external id
  public string tid;
  private string geometrySelection;
  private string boundingVolume;
  private byte[] dbeData;

  // the dataset goes under its file name
  public string Name => this.tic;

  public string qoc() => this.geometrySelection;

  public void qod(string value) => this.geometrySelection = value;

  public string qoe() => this.boundingVolume;

  public void qof(string value) => this.boundingVolume = value;

  public byte[] qog() => this.dbeData;

  public void qoh(byte[] value) => this.dbeData = value;
}
