/*
 * Exposes one user discipline item, read and written through a plain backing field.
 */
using System.Runtime.CompilerServices;

internal sealed class UserDisciplineProvider : FileRequestBase
{
    private IdentifiedItem userDiscipline;

    public IdentifiedItem UserDiscipline { get => userDiscipline; set => userDiscipline = value; }
}
