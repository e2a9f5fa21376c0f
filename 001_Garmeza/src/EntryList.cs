/*
 * Wraps a settable list of upload files, which stays null until assigned.
 */
#region Using directives

using System.Collections.Generic;
#endregion using directives

public sealed class EntryList
{
    private List<IfcUploadFile> items;

    public List<IfcUploadFile> Items { get => items; set => items = value; }
}
