/*
 * Defines a value type that holds a title and five string values, with nine preset instances built
 * from StringTable lookups. Callers read Title directly and the other values through the Get
 * methods. Their setters are private, so only the initializers inside the struct assign them.
 * Equality and hashing both use Title plus the Secondary through Quinary values, so descriptors
 * that match on those compare equal and hash alike.
 */
using System;

public struct Descriptor : IEquatable<Descriptor>
{
    /// <summary>
    /// Each preset is built by an object initializer in a static field initializer. In most
    /// presets, Tertiary comes from AppDataPaths.cse, given the same string table entry as Primary
    /// plus a one-element array, so it follows whatever that entry resolves to.
    /// </summary>
    public static readonly Descriptor Preset1 = new Descriptor
    {
        Title = StringTable.GetString(-260698322),
        Primary = StringTable.GetString(-260698398),
        Secondary = StringTable.GetString(-260698491),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698398), new string[] { StringTable.GetString(-260698449) }),
        Quaternary = StringTable.GetString(-260698554),
        Quinary = StringTable.GetString(-260698617)
    };

    public static readonly Descriptor Preset2 = new Descriptor
    {
        Title = StringTable.GetString(-260698675),
        Primary = StringTable.GetString(-260698747),
        Secondary = StringTable.GetString(-260698713),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698747), new string[] { StringTable.GetString(-260698449) }),
        Quaternary = StringTable.GetString(-260698816),
        Quinary = StringTable.GetString(-260698877)
    };

    public static readonly Descriptor Preset3 = new Descriptor
    {
        Title = StringTable.GetString(-260698675),
        Primary = StringTable.GetString(-260698937),
        Secondary = StringTable.GetString(-260698713),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698937), new string[] { StringTable.GetString(-260699001) }),
        Quaternary = StringTable.GetString(-260698816),
        Quinary = StringTable.GetString(-260699053)
    };

    public static readonly Descriptor Preset4 = new Descriptor
    {
        Title = StringTable.GetString(-260698322),
        Primary = StringTable.GetString(-260698398),
        Secondary = StringTable.GetString(-260698713),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698398), new string[] { StringTable.GetString(-260698449) }),
        Quaternary = StringTable.GetString(-260698554),
        Quinary = StringTable.GetString(-260698617)
    };

    public static readonly Descriptor Preset5 = new Descriptor
    {
        Title = StringTable.GetString(-260699112),
        Primary = StringTable.GetString(-260698398),
        Secondary = StringTable.GetString(-260698713),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698398), new string[] { StringTable.GetString(-260698449) }),
        Quaternary = StringTable.GetString(-260699095),
        Quinary = StringTable.GetString(-260698617)
    };

    public static readonly Descriptor Preset6 = new Descriptor
    {
        Title = StringTable.GetString(-260698675),
        Primary = StringTable.GetString(-260698937),
        Secondary = StringTable.GetString(-260699157),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698937), new string[] { StringTable.GetString(-260699001) }),
        Quaternary = StringTable.GetString(-260698816),
        Quinary = StringTable.GetString(-260699053)
    };

    public static readonly Descriptor Preset7 = new Descriptor
    {
        Title = StringTable.GetString(-260699112),
        Primary = StringTable.GetString(-260698398),
        Secondary = StringTable.GetString(-260698491),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260698398), new string[] { StringTable.GetString(-260698449) }),
        Quaternary = StringTable.GetString(-260699095),
        Quinary = StringTable.GetString(-260698617)
    };

    /// <summary>
    /// Unlike most presets, Tertiary here is a direct string table entry and Quinary is left null.
    /// Code reading GetQuinary must expect null, which Equals and GetHashCode already handle.
    /// </summary>
    public static readonly Descriptor Preset8 = new Descriptor
    {
        Title = StringTable.GetString(-260699112),
        Primary = StringTable.GetString(-260699222),
        Secondary = StringTable.GetString(-260699292),
        Tertiary = StringTable.GetString(-260699359),
        Quaternary = StringTable.GetString(-260698554),
        Quinary = null
    };

    /// <summary>
    /// Quinary is null here as well, while Tertiary is still derived through cse from the Primary
    /// entry.
    /// </summary>
    public static readonly Descriptor Preset9 = new Descriptor
    {
        Title = StringTable.GetString(-260698675),
        Primary = StringTable.GetString(-260699501),
        Secondary = StringTable.GetString(-260699482),
        Tertiary = AppDataPaths.cse(StringTable.GetString(-260699501), new string[] { StringTable.GetString(-260698449) }),
        Quaternary = StringTable.GetString(-260698816),
        Quinary = null
    };

    /// <summary>
    /// Title can be read publicly but set only inside the struct. A default(Descriptor) has a null
    /// Title and null values in every other field.
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// These values are private and are reached only through the Get methods below, which return
    /// them unchanged.
    /// </summary>
    private string Primary { get; set; }
    private string Secondary { get; set; }
    private string Tertiary { get; set; }
    private string Quaternary { get; set; }
    private string Quinary { get; set; }

    public string GetPrimary()
    {
        return Primary;
    }

    public string GetSecondary()
    {
        return Secondary;
    }

    public string GetTertiary()
    {
        return Tertiary;
    }

    public string GetQuaternary()
    {
        return Quaternary;
    }

    public string GetQuinary()
    {
        return Quinary;
    }

    /// <summary>
    /// String == compares ordinally and tolerates null, so two null values match. The chain stops
    /// at the first field that differs.
    /// </summary>
    public bool Equals(Descriptor other)
    {
        return Title == other.Title
               && GetSecondary() == other.GetSecondary()
               && GetTertiary() == other.GetTertiary()
               && GetQuaternary() == other.GetQuaternary()
               && GetQuinary() == other.GetQuinary();
    }

    public override bool Equals(object obj)
    {
        // A null argument or a boxed object of another type gives false before the typed
        // comparison runs.
        return obj is Descriptor other && Equals(other);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiplications wrap on overflow instead of throwing, even in a
        // checked build.
        unchecked
        {
            // A null field contributes 0, so default(Descriptor) hashes to 0. The fields hashed
            // are the same ones Equals compares, so equal descriptors always get equal hashes.
            var hashCode = (Title != null ? Title.GetHashCode() : 0);
            // Each step multiplies the running value by 397 and XORs in the next field, so field
            // order matters. For example, a Title hash of 1 with every other field null goes 397,
            // 157609, 62570773, then wraps to -929206895.
            hashCode = (hashCode * 397) ^ (GetSecondary() != null ? GetSecondary().GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (GetTertiary() != null ? GetTertiary().GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (GetQuaternary() != null ? GetQuaternary().GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (GetQuinary() != null ? GetQuinary().GetHashCode() : 0);
            return hashCode;
        }
    }
}
