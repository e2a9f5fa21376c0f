/*
 * Holds one RevisionInfo list and two Attachment lists behind getter and setter pairs. Each setter
 * stores the reference it is given, with no copy or null check, so a getter returns null until its
 * setter has run.
 */
using System.Collections.Generic;

public sealed class ItemListHolder
{
    private List<RevisionInfo> firstList;
    private List<Attachment> secondList;
    private List<Attachment> thirdList;

    public List<RevisionInfo> GetFirstList()
    {
        return firstList;
    }

    public void SetFirstList(List<RevisionInfo> value)
    {
        firstList = value;
    }

    public List<Attachment> GetSecondList()
    {
        return secondList;
    }

    public void SetSecondList(List<Attachment> value)
    {
        secondList = value;
    }

    public List<Attachment> GetThirdList()
    {
        return thirdList;
    }

    public void SetThirdList(List<Attachment> value)
    {
        thirdList = value;
    }
}
