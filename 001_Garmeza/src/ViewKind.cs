/*
 * View kinds numbered from None at 0 through IFC at 4.
 */
using System.Web;

public enum ViewKind
{
    None,
    View,
    Drawing,
    Model,
    IFC
}
