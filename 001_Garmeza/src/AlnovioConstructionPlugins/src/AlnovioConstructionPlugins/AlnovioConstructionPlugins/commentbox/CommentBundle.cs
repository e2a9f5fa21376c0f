/*
 * Holds the comments, attachments and links of one comment box as three lists. Each getter returns
 * the stored list itself, so callers share it and can change it, and each field stays null until
 * its setter runs.
 */
using System.Collections.Generic;

public sealed class CommentBundle
{
    private List<Reference> _comments;

    private List<Record> _attachments;

    private List<Record> _links;

    public List<Reference> GetComments()
    {
        return _comments;
    }

    public void SetComments(List<Reference> comments)
    {
        _comments = comments;
    }

    public List<Record> GetAttachments()
    {
        return _attachments;
    }

    public void SetAttachments(List<Record> attachments)
    {
        _attachments = attachments;
    }

    public List<Record> GetLinks()
    {
        return _links;
    }

    public void SetLinks(List<Record> links)
    {
        _links = links;
    }
}
