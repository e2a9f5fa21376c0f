/*
 * Defines a value type bundling a server, user name, domain name, password, certificate thumbprint
 * and label, plus nine ready-made presets built once in the static constructor. Every setter is
 * private, so only code inside the struct can assign values, and any other instance is default
 * with all six strings null. Each preset reads its strings from StringPool by numeric key, and all
 * but ReadOnlyBasic build the password with SystemHelpers.CombinePath. Equality and hashing cover
 * five of the six settings and leave out the user name.
 */
using System;

/// <summary>
/// Predefined connection settings for a server.
/// </summary>
public struct ConnectionProfile : IEquatable<ConnectionProfile>
{
    /// <summary>
    /// Backing fields for the six settings; all are null in default(ConnectionProfile) and change
    /// only through the private setters.
    /// </summary>
    private string server;
    private string userName;
    private string domainName;
    private string password;
    private string certificateThumbprint;
    private string label;

    /// <summary>
    /// Nine shared presets, each assigned exactly once by the static constructor; readonly keeps
    /// any code outside that constructor from reassigning them.
    /// </summary>
    public static readonly ConnectionProfile GenericDefault;
    public static readonly ConnectionProfile GenericAlternate;
    public static readonly ConnectionProfile GenericBasic;
    public static readonly ConnectionProfile WindowsDefault;
    public static readonly ConnectionProfile WindowsServiceAlt;
    public static readonly ConnectionProfile CertificateAlt;
    public static readonly ConnectionProfile WindowsAlt;
    public static readonly ConnectionProfile ReadOnlyBasic;
    public static readonly ConnectionProfile GenericAlternateBasic;

    static ConnectionProfile()
    {
        ConnectionProfile profile;

        // Resetting to default before each preset clears all six fields, so nothing from the
        // previous preset carries over; assigning to the static field copies the struct, so later
        // changes to profile leave presets already stored untouched.
        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414946);
        profile.SetUserName(StringPool.GetString(744415022));
        profile.SetDomainName(StringPool.GetString(744415049));
        // The password is built by SystemHelpers.CombinePath from the same pooled string used as
        // the user name plus one more pooled string; every preset except ReadOnlyBasic repeats
        // this pattern.
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744415022), new string[] { StringPool.GetString(744415075) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744415114));
        profile.SetLabel(StringPool.GetString(744415179));
        GenericDefault = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414209);
        profile.SetUserName(StringPool.GetString(744414281));
        profile.SetDomainName(StringPool.GetString(744414315));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744414281), new string[] { StringPool.GetString(744415075) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744414348));
        profile.SetLabel(StringPool.GetString(744414415));
        GenericAlternate = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414209);
        profile.SetUserName(StringPool.GetString(744414475));
        profile.SetDomainName(StringPool.GetString(744414315));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744414475), new string[] { StringPool.GetString(744414539) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744414348));
        profile.SetLabel(StringPool.GetString(744414623));
        GenericBasic = profile;

        // Uses the same pool keys as GenericDefault except the domain name key, so the two compare
        // equal only if those two pooled strings are equal.
        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414946);
        profile.SetUserName(StringPool.GetString(744415022));
        profile.SetDomainName(StringPool.GetString(744414315));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744415022), new string[] { StringPool.GetString(744415075) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744415114));
        profile.SetLabel(StringPool.GetString(744415179));
        WindowsDefault = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414676);
        profile.SetUserName(StringPool.GetString(744415022));
        profile.SetDomainName(StringPool.GetString(744414315));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744415022), new string[] { StringPool.GetString(744415075) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744414693));
        profile.SetLabel(StringPool.GetString(744415179));
        WindowsServiceAlt = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414209);
        profile.SetUserName(StringPool.GetString(744414475));
        profile.SetDomainName(StringPool.GetString(744413735));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744414475), new string[] { StringPool.GetString(744414539) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744414348));
        profile.SetLabel(StringPool.GetString(744414623));
        CertificateAlt = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414676);
        profile.SetUserName(StringPool.GetString(744415022));
        profile.SetDomainName(StringPool.GetString(744415049));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744415022), new string[] { StringPool.GetString(744415075) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744414693));
        profile.SetLabel(StringPool.GetString(744415179));
        WindowsAlt = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414676);
        profile.SetUserName(StringPool.GetString(744413798));
        profile.SetDomainName(StringPool.GetString(744413864));
        // Unlike the other presets, this password comes straight from the pool.
        profile.SetPassword(StringPool.GetString(744413933));
        profile.SetCertificateThumbprint(StringPool.GetString(744415114));
        // Label stays null here and in GenericAlternateBasic; Equals and GetHashCode both handle a
        // null label.
        profile.SetLabel(null);
        ReadOnlyBasic = profile;

        profile = default(ConnectionProfile);
        profile.Server = StringPool.GetString(744414209);
        profile.SetUserName(StringPool.GetString(744414047));
        profile.SetDomainName(StringPool.GetString(744414058));
        profile.SetPassword(SystemHelpers.CombinePath(StringPool.GetString(744414047), new string[] { StringPool.GetString(744415075) }));
        profile.SetCertificateThumbprint(StringPool.GetString(744414348));
        profile.SetLabel(null);
        GenericAlternateBasic = profile;
    }

    /// <summary>
    /// Server is the only setting exposed as a property; its private setter, like the Set methods,
    /// is reachable only inside the struct.
    /// </summary>
    public string Server
    {
        get { return server; }
        private set { server = value; }
    }

    public string GetUserName()
    {
        return userName;
    }

    private void SetUserName(string value)
    {
        userName = value;
    }

    public string GetDomainName()
    {
        return domainName;
    }

    private void SetDomainName(string value)
    {
        domainName = value;
    }

    public string GetPassword()
    {
        return password;
    }

    private void SetPassword(string value)
    {
        password = value;
    }

    public string GetCertificateThumbprint()
    {
        return certificateThumbprint;
    }

    private void SetCertificateThumbprint(string value)
    {
        certificateThumbprint = value;
    }

    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    /// <summary>
    /// Compares server, domain name, password, thumbprint and label with string ==, which is
    /// ordinal and treats two nulls as equal; profiles that differ only in user name are equal.
    /// </summary>
    public bool Equals(ConnectionProfile other)
    {
        return Server == other.Server
            && GetDomainName() == other.GetDomainName()
            && GetPassword() == other.GetPassword()
            && GetCertificateThumbprint() == other.GetCertificateThumbprint()
            && GetLabel() == other.GetLabel();
    }

    public override bool Equals(object obj)
    {
        // A boxed ConnectionProfile is unboxed and compared field by field; null or any other type
        // gives false.
        if (obj is ConnectionProfile)
        {
            return Equals((ConnectionProfile)obj);
        }
        return false;
    }

    /// <summary>
    /// Folds the same five fields as Equals, so equal profiles hash alike: each step multiplies the
    /// running value by 397 and XORs the next field's hash, with null counting as 0, so an all-null
    /// profile hashes to 0. Overflow wraps in the default unchecked context: a server hash of 1
    /// with the rest null gives 397, 157609, 62570773, then -929206895.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = Server != null ? Server.GetHashCode() : 0;
        hash = (hash * 397) ^ (GetDomainName() != null ? GetDomainName().GetHashCode() : 0);
        hash = (hash * 397) ^ (GetPassword() != null ? GetPassword().GetHashCode() : 0);
        hash = (hash * 397) ^ (GetCertificateThumbprint() != null ? GetCertificateThumbprint().GetHashCode() : 0);
        hash = (hash * 397) ^ (GetLabel() != null ? GetLabel().GetHashCode() : 0);
        return hash;
    }
}
