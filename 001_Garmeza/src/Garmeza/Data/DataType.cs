namespace Calbedex.Plugins.Tekla.Upload
{
    /// <summary>
    /// Type of the value of an uploaded attribute (DataTypeParser.ParseDataType).
    /// </summary>
    public enum DataType
    {
        None,
        String,
        Double,
        Integer,
    }
}
