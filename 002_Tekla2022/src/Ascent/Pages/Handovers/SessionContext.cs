namespace Wizard
{
    /// <summary>
    /// The signed-in session that a build progress window polls the building's status with: the credentials (token)
    /// that the CAD service client (BuildJob) sends.
    /// </summary>
    public sealed class SessionContext
    {
        public string Credentials;
    }
}
