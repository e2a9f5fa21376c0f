using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Calbedex.Shared.Util;

/// <summary>
/// Represention of a OTP generator capable of generating timebased and countingbased one-time passwords
/// </summary>
internal sealed partial class OtpGenerator : IDisposable
{
    private IFileMetadataWriter hasher;

    private long m_counter;
    private long m_timeOffset;
    private OtpMode m_method;
    private int m_length = 6;
    private int m_timeStep = 30;
    private HMAC encrypter;

    /// <summary>
    /// Initalizes a new instance of the OTP generator class
    /// </summary>
    /// <param name="method">The method of the otp generator</param>
    /// <param name="algorithm">The algorithm to use</param>
    /// <param name="secretKey">The shared secret and the hmac key</param>
    public OtpGenerator(OtpMode method, OtpAlgorithm algorithm = OtpAlgorithm.SHA1, byte[] secretKey = null)
    {
        if (secretKey == null)
            secretKey = GenerateKeyFor(algorithm);

        encrypter = GetAlgorithmImplementation(algorithm, secretKey);
        m_method = method;
    }

    /// <summary>
    /// Gets the listener which is consulted when validating
    /// </summary>
    public IFileMetadataWriter GetListener()
    {
        return hasher;
    }

    /// <summary>
    /// Sets the listener which is consulted when validating
    /// </summary>
    public void SetListener(IFileMetadataWriter value)
    {
        hasher = value;
    }

    /// <summary>
    /// Gets the lenght of the generated tokens
    /// </summary>
    public int GetDigits()
    {
        return m_length;
    }

    /// <summary>
    /// Sets the lenght of the generated tokens
    /// </summary>
    public void SetDigits(int value)
    {
        m_length = value;
    }

    /// <summary>
    /// Gets the counter for counting logins
    /// </summary>
    public long GetCounter()
    {
        return m_counter;
    }

    /// <summary>
    /// Sets the counter for counting logins
    /// </summary>
    public void SetCounter(long value)
    {
        m_counter = value;
    }

    /// <summary>
    /// Gets the time in seconds between each new token, has no effect when HOTP method is used
    /// </summary>
    public int GetPeriod()
    {
        return m_timeStep;
    }

    /// <summary>
    /// Sets the time in seconds between each new token, has no effect when HOTP method is used
    /// </summary>
    public void SetPeriod(int value)
    {
        m_timeStep = value;
    }

    /// <summary>
    /// Gets the TOTP timeoffset in seconds
    /// </summary>
    public long GetTimeOffset()
    {
        return m_timeOffset;
    }

    /// <summary>
    /// Sets the TOTP timeoffset in seconds
    /// </summary>
    public void SetTimeOffset(long value)
    {
        m_timeOffset = value;
    }

    /// <summary>
    /// Validates a salted pin and increases the counter accordingly
    /// </summary>
    /// <param name="salt">The salt to use in the validation, for example client IP</param>
    /// <param name="pin">The pin to validate</param>
    /// <param name="windowAhead">The amount of times counters that should be validated forwards</param>
    /// <param name="windowBehind">The amounts of time counters that should be validated backwards</param>
    /// <returns>True if the pin matches one of the counters in the window</returns>
    public bool Verify(string salt, string pin, int windowAhead, int windowBehind)
    {
        if (Math.Abs(GetTimeOffset()) > 900L)
            return false;

        if (string.IsNullOrEmpty(pin) || (GetListener() != null && GetListener().HasMetadata(pin)))
            return false;

        long offset = GetOffsetCounter(-windowBehind);

        for (int i = 0; i <= windowAhead + windowBehind; i++)
        {
            string encryptedPIN = ComputeSaltedHash(GeneratePIN(offset + i, null), salt);
            if (pin == encryptedPIN)
            {
                if (GetListener() != null)
                    GetListener().WriteMetadataList(m_method, new string[] { pin });

                if (m_method == OtpMode.HOTP)
                    SetCounter(offset + i + 1L);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns a new time based generator with a random key
    /// </summary>
    public static OtpGenerator CreateDefault()
    {
        return new OtpGenerator(OtpMode.TOTP, OtpAlgorithm.SHA1);
    }

    /// <summary>
    /// Returns an empty key
    /// </summary>
    public static byte[] EmptyKey()
    {
        return new byte[0];
    }

    /// <summary>
    /// Hashes a value together with a salt (such as user id)
    /// </summary>
    /// <param name="value">The value to hash</param>
    /// <param name="salt">The salt to use, when null the value is returned as is</param>
    /// <returns>The base64 encoded hash</returns>
    public static string ComputeSaltedHash(string value, string salt)
    {
        if (salt == null)
            return value;

        byte[] message = Encoding.UTF8.GetBytes(salt + value);
        return Convert.ToBase64String(SHA256.Create().ComputeHash(message));
    }

    private long GetOffsetCounter(int shift)
    {
        if (m_method == OtpMode.HOTP)
        {
            return GetCounter();
        }

        return (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + GetTimeOffset()) / GetPeriod() + shift;
    }

    /// <summary>
    /// Generates a one-time password for the current counter moved by the given shift
    /// </summary>
    /// <param name="shift">The number of counters to move</param>
    /// <param name="message">Optional data appended to the counter</param>
    /// <returns>A string containing the result</returns>
    public string GenerateCode(int shift, byte[] message)
    {
        return GeneratePIN(GetOffsetCounter(shift), message);
    }

    private string GeneratePIN(long counter, byte[] message)
    {
        byte[] hash;

        byte[] encodedMessage = BitConverter.GetBytes(counter);
        if (BitConverter.IsLittleEndian)
            Array.Reverse(encodedMessage);
        if (message != null)
        {
            int counterLength = encodedMessage.Length;
            Array.Resize<byte>(ref encodedMessage, encodedMessage.Length + message.Length);
            Buffer.BlockCopy(message, 0, encodedMessage, counterLength, message.Length);
        }
        hash = encrypter.ComputeHash(encodedMessage);

        int offset = hash[hash.Length - 1] & 0xF;

        var maskedResult = (hash[offset] & 0x7f) << 24 |
                         (hash[offset + 1] & 0xff) << 16 |
                         (hash[offset + 2] & 0xff) << 8 |
                         (hash[offset + 3] & 0xff);

        int tmp = maskedResult % (int)Math.Pow(10, GetDigits());
        return Convert.ToString(tmp).PadLeft(GetDigits(), '0');
    }

    /// <summary>
    /// Generates the current one-time password
    /// </summary>
    /// <returns>A string containing the result</returns>
    public string GenerateNow()
    {
        return GenerateCode(0, null);
    }

    /// <summary>
    /// Builds the provisioning uri for this generator
    /// </summary>
    /// <param name="label">The label of the account</param>
    /// <param name="issuer">Not used, the issuer is always left empty</param>
    /// <returns>The provisioning uri</returns>
    public string BuildUriFor(string label, string issuer)
    {
        return BuildUri(m_method, encrypter.Key, label, string.Empty, (OtpAlgorithm)Enum.Parse(typeof(OtpAlgorithm), encrypter.HashName), GetDigits(), GetCounter(), GetPeriod());
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        return BuildUriFor(StringTable.Get(-260605993), string.Empty);
    }

    /// <summary>
    /// Generates a new random challenge
    /// </summary>
    /// <param name="algorithm">The algorithm whose key size decides the length of the challenge</param>
    /// <returns>a byte array with cryto secure random things</returns>
    public static byte[] GenerateKeyFor(OtpAlgorithm algorithm)
    {
        return RandomBytes(GetSize(algorithm));
    }

    /// <summary>
    /// Generates a new random challenge
    /// </summary>
    /// <param name="len">The length of the challenge</param>
    /// <returns>a byte array with cryto secure random things</returns>
    public static byte[] RandomBytes(int len)
    {
        byte[] arr;

        using (var rng = RandomNumberGenerator.Create())
        {
            var res = new byte[len];
            rng.GetBytes(res);
            arr = res;
        }

        return arr;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        encrypter.Dispose();
    }

    private static HMAC GetAlgorithmImplementation(OtpAlgorithm algorithm, byte[] encryptionKey)
    {
        switch (algorithm)
        {
            case OtpAlgorithm.MD5:
                return new HMACMD5(encryptionKey);
            case OtpAlgorithm.SHA1:
                return new HMACSHA1(encryptionKey);
            case OtpAlgorithm.SHA256:
                return new HMACSHA256(encryptionKey);
            case OtpAlgorithm.SHA512:
                return new HMACSHA512(encryptionKey);
        }

        throw new InvalidOperationException();
    }

    private static int GetSize(OtpAlgorithm algorithm)
    {
        switch (algorithm)
        {
            case OtpAlgorithm.MD5:
                return 32;
            case OtpAlgorithm.SHA1:
                return 20;
            case OtpAlgorithm.SHA256:
                return 32;
            case OtpAlgorithm.SHA512:
                return 64;
        }
        throw new InvalidOperationException();
    }
}
