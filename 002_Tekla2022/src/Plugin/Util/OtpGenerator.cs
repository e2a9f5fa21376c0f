/*
 * Generates and checks one-time codes. A counter is either stored (HOTP mode) or taken from the
 * Unix clock plus an offset, divided by the period (TOTP mode). That counter is written
 * big-endian, optionally extended with extra bytes, passed through a keyed HMAC, and truncated to
 * a set number of decimal digits. VerifyHashed recomputes codes across a window of counters and
 * can salt them with SHA-256. It uses the injected storage writer to refuse codes already seen and
 * to record newly accepted ones. The HMAC instance keeps the key until Dispose releases it.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Calbedex.Shared.Util;

internal sealed partial class OtpGenerator : IDisposable
{
    private IStorageWriter _validator;

    private long _counter;

    private long _timeOffset;

    private OtpMode _mode;

    private HMAC _hmacAlgorithm;

    /// <summary>
    /// Despite its name, this holds the number of digits in each code, defaulting to 6.
    /// </summary>
    private int _step = 6;

    /// <summary>
    /// Period in seconds used to derive the TOTP counter, defaulting to 30.
    /// </summary>
    private int _time_shift = 30;

    public OtpGenerator(OtpMode mode, OtpAlgorithm hmacAlgorithm = OtpAlgorithm.SHA1, byte[] secretKey = null)
    {
        // Without a supplied key, a random key sized by GetKeyLength for the chosen algorithm is
        // generated.
        this._hmacAlgorithm = GetAlgorithm(hmacAlgorithm, secretKey ?? GenerateKey(hmacAlgorithm));
        this._mode = mode;
    }

    public IStorageWriter GetValidator()
    {
        return _validator;
    }

    public void SetValidator(IStorageWriter validator)
    {
        _validator = validator;
    }

    public int GetDigits()
    {
        return _step;
    }

    public void SetDigits(int digits)
    {
        _step = digits;
    }

    public long GetCounter()
    {
        return _counter;
    }

    public void SetCounter(long counter)
    {
        _counter = counter;
    }

    public int GetPeriod()
    {
        return _time_shift;
    }

    public void SetPeriod(int period)
    {
        _time_shift = period;
    }

    public long GetTimeOffset()
    {
        return _timeOffset;
    }

    public void SetTimeOffset(long timeOffset)
    {
        _timeOffset = timeOffset;
    }

    public bool VerifyHashed(string salt, string totp, int deviation, int windowSteps)
    {
        // Verification is refused outright when the configured clock offset exceeds 900 seconds in
        // either direction.
        if (Math.Abs(GetTimeOffset()) > 900)
        {
            return false;
        }
        // An empty code, or one the validator already holds, is rejected, so a recorded code
        // cannot be accepted again.
        if (string.IsNullOrEmpty(totp) || GetValidator() != null && GetValidator().Exists(totp))
        {
            return false;
        }
        // The scan starts windowSteps counters back and checks deviation+windowSteps+1 counters.
        // For example, windowSteps 1 and deviation 1 check T-1, T and T+1. In HOTP mode the stored
        // counter is the start, so the window only looks forward.
        long counter = this.CounterValue(-windowSteps);

        for (int i = 0; i <= deviation + windowSteps; i++)
        {
            string calcTotp = HashWithSalt(ComputeSignatureOtpCalc(counter + i, null), salt);
            if (totp == calcTotp)
            {
                if (GetValidator() != null)
                    GetValidator().SaveItems(this._mode, new[] { totp });

                if (this._mode == OtpMode.Hotp)
                {
                    // Moves the HOTP counter past the matched value, so later checks start after
                    // it.
                    SetCounter(counter + i + 1);
                }
                return true;
            }
        }
        return false;
    }

    public static OtpGenerator CreateDefault()
    {
        return new OtpGenerator(OtpMode.Totp, OtpAlgorithm.SHA1);
    }

    public static byte[] EmptyKey()
    {
        return new byte[0];
    }

    public static string HashWithSalt(string code, string salt)
    {
        // A null salt returns the plain digits, so VerifyHashed then compares raw codes.
        if (salt == null)
        {
            return code;
        }
        byte[] data = Encoding.UTF8.GetBytes(salt + code);
        return Convert.ToBase64String(SHA256.Create().ComputeHash(data));
    }

    private long CounterValue(int windowAdjustment)
    {
        if (this._mode == OtpMode.Hotp)
        {
            return GetCounter();
        }
        // Integer division groups seconds into periods. For example, 59 seconds with offset 0 and
        // period 30 gives counter 1, shifted by windowAdjustment.
        return (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + GetTimeOffset()) / GetPeriod() + windowAdjustment;
    }

    public string GenerateCodeAt(int windowAdjustment, byte[] additionalData)
    {
        return ComputeSignatureOtpCalc(CounterValue(windowAdjustment), additionalData);
    }

    private string ComputeSignatureOtpCalc(long counter, byte[] additionalData)
    {
        byte[] counterData = BitConverter.GetBytes(counter);

        if (BitConverter.IsLittleEndian)
        {
            // Spec requires bytes in big-endian order
            Array.Reverse(counterData);
        }

        if (additionalData != null)
        {
            Array.Resize(ref counterData, counterData.Length + additionalData.Length);
            // Extra data is appended after the eight counter bytes before hashing.
            Buffer.BlockCopy(additionalData, 0, counterData, counterData.Length - additionalData.Length, additionalData.Length);
        }

        byte[] hash = _hmacAlgorithm.ComputeHash(counterData);
        // The low four bits of the last hash byte pick a start offset from 0 to 15.
        int offset = hash[hash.Length - 1] & 0xf;

        // The four bytes at that offset form a 31-bit integer, with the top bit masked off. It is
        // reduced modulo 10^digits and zero-padded by the custom format. For example, with 6
        // digits, 1234 becomes 001234.
        return ((
                    ((hash[offset] & 0x7f) << 24
                    | (hash[offset + 1] & 0xff) << 16
                    | (hash[offset + 2] & 0xff) << 8 | (hash[offset + 3] & 0xff)) % (int)Math.Pow(10, GetDigits()))
                            .ToString(new string('0', GetDigits())));
    }

    public string GenerateCode()
    {
        return GenerateCodeAt(0, null);
    }

    public string BuildUri(string label, string issuer)
    {
        // Recovers the enum value from the HMAC's hash name, so OtpAlgorithm member names must
        // match those names exactly.
        OtpAlgorithm algorithm = (OtpAlgorithm)Enum.Parse(typeof(OtpAlgorithm), _hmacAlgorithm.HashName);
        return FormatUri(this._mode, _hmacAlgorithm.Key, label, string.Empty, algorithm, GetDigits(), GetCounter(), GetPeriod());
    }

    public override string ToString()
    {
        return this.BuildUri(StringPool.GetString(744465947), string.Empty);
    }

    public static byte[] GenerateKey(OtpAlgorithm algorithm)
    {
        return GenerateKey(GetKeyLength(algorithm));
    }

    public static byte[] GenerateKey(int length)
    {
        byte[] result;
        // The generator is disposed once the bytes are filled; only the array escapes.
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            byte[] randomBytes = new byte[length];
            rng.GetBytes(randomBytes);
            result = randomBytes;
        }
        return result;
    }

    public void Dispose()
    {
        this._hmacAlgorithm.Dispose();
    }

    private static HMAC GetAlgorithm(OtpAlgorithm algorithm, byte[] secretKey)
    {
        switch (algorithm)
        {
            case OtpAlgorithm.MD5:
                return new HMACMD5(secretKey);
            case OtpAlgorithm.SHA1:
                return new HMACSHA1(secretKey);
            case OtpAlgorithm.SHA256:
                return new HMACSHA256(secretKey);
            case OtpAlgorithm.SHA512:
                return new HMACSHA512(secretKey);
            default:
                // Any value outside the four listed algorithms throws, both here and in
                // GetKeyLength.
                throw new InvalidOperationException();
        }
    }

    private static int GetKeyLength(OtpAlgorithm algorithm)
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
            default:
                throw new InvalidOperationException();
        }
    }
}
