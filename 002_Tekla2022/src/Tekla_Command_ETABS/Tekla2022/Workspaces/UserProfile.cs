// ReSharper disable All

internal sealed class UserProfile : FileRequestBase
{
    private IdentifiedItem userDiscipline;

    public IdentifiedItem UserDiscipline
    {
        get
        {
            UserProfile self = this;
            return self.userDiscipline;
        }
        set { this.userDiscipline = value; }
    }
}
