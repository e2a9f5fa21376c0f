/*
 * Produces random integers and doubles from one cryptographic generator created once in the static
 * constructor. Each call fills a new byte buffer of the needed width and reinterprets those bytes
 * with BitConverter, so the integer methods cover their type's full range, negatives included.
 */
using System;
using System.Security.Cryptography;

internal static class SecureRandom
{
    private static readonly RandomNumberGenerator Generator;

    static SecureRandom()
    {
        Generator = RandomNumberGenerator.Create();
    }

    public static int NextInt()
    {
        byte[] buffer = new byte[4];
        Generator.GetBytes(buffer);
        return BitConverter.ToInt32(buffer, 0);
    }

    public static uint NextUInt()
    {
        byte[] buffer = new byte[4];
        Generator.GetBytes(buffer);
        return BitConverter.ToUInt32(buffer, 0);
    }

    public static long NextLong()
    {
        byte[] buffer = new byte[8];
        Generator.GetBytes(buffer);
        return BitConverter.ToInt64(buffer, 0);
    }

    public static ulong NextULong()
    {
        byte[] buffer = new byte[8];
        Generator.GetBytes(buffer);
        return BitConverter.ToUInt64(buffer, 0);
    }

    public static double NextDouble()
    {
        byte[] buffer = new byte[8];
        Generator.GetBytes(buffer);
        // Integer division by 2048 drops the low 11 bits, leaving a 53-bit value; dividing by 2^53
        // maps it into [0, 1). Example: the largest input, 2^64-1, becomes 2^53-1, whose quotient
        // stays just below 1.
        return BitConverter.ToUInt64(buffer, 0) / 2048UL / 9007199254740992.0;
    }
}
