/*
 * Property kinds; Unknown is 0, so an unset value reads as Unknown, and the others count up from
 * 1.
 */
using System.Collections.Generic;
using System.Web;

public enum PropertyKind
{
    Unknown = 0,
    Text,
    Date,
    List,
    Folder
}
