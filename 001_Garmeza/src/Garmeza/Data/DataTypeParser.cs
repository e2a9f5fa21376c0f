using Calbedex.Plugins.Tekla.Upload;

public static class DataTypeParser
{
    public static DataType ParseDataType(string value)
    {
        string type = value.ToLower();
        if (type == ResourceStrings.LookupString(-337299650) || type == ResourceStrings.LookupString(-337299661))
        {
            return DataType.String;
        }

        if (type == ResourceStrings.LookupString(-337299677) || type == ResourceStrings.LookupString(-337299696))
        {
            return DataType.Double;
        }

        if (type == ResourceStrings.LookupString(-337299708) || type == ResourceStrings.LookupString(-337299592))
        {
            return DataType.Integer;
        }

        return DataType.None;
    }
}
