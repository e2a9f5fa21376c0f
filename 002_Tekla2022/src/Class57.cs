/*
 * Plain mutable record of three long ids and three string labels, each reached through a get/set
 * method pair with no validation. Ids default to 0 and labels to null until set.
 */
using Newtonsoft.Json.Linq;

internal sealed class MarkRecord
{
    private long primaryId;

    private long secondaryId;

    private string primaryLabel;

    private long tertiaryId;

    private string secondaryLabel;

    private string tertiaryLabel;

    /// <summary>
    /// Getters return whatever was last set; nothing links an id to a label or checks that a value
    /// was ever assigned.
    /// </summary>
    public long GetPrimaryId()
    {
        return primaryId;
    }

    public void SetPrimaryId(long value)
    {
        primaryId = value;
    }

    public long GetSecondaryId()
    {
        return secondaryId;
    }

    public void SetSecondaryId(long value)
    {
        secondaryId = value;
    }

    public string GetPrimaryLabel()
    {
        return primaryLabel;
    }

    public void SetPrimaryLabel(string value)
    {
        primaryLabel = value;
    }

    public long GetTertiaryId()
    {
        return tertiaryId;
    }

    public void SetTertiaryId(long value)
    {
        tertiaryId = value;
    }

    public string GetSecondaryLabel()
    {
        return secondaryLabel;
    }

    public void SetSecondaryLabel(string value)
    {
        secondaryLabel = value;
    }

    public string GetTertiaryLabel()
    {
        return tertiaryLabel;
    }

    public void SetTertiaryLabel(string value)
    {
        tertiaryLabel = value;
    }
}
