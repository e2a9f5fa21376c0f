internal struct ErrorDetails
{
    private string _id;
    private string _revisionId;
    private AuthType _level;

    public string GetSummary()
    {
        return _id;
    }

    public void SetSummary(string value)
    {
        _id = value;
    }

    public string GetDetail()
    {
        return _revisionId;
    }

    public void SetDetail(string value)
    {
        _revisionId = value;
    }

    public AuthType GetLevel()
    {
        return _level;
    }

    public void SetLevel(AuthType value)
    {
        _level = value;
    }
}
