/*
 * Turns fresh random bytes into integers or a double from one shared cryptographic generator,
 * which the static constructor creates once; each call allocates its own buffer.
 */
using System;
using System.Security.Cryptography;

internal static class SecureRandom
{
	private static readonly RandomNumberGenerator generator;

	static SecureRandom()
	{
		SecureRandom.generator = RandomNumberGenerator.Create();
	}

	public static int NextInt32()
	{
		byte[] array = new byte[4];
		SecureRandom.generator.GetBytes(array);
		return BitConverter.ToInt32(array, 0);
	}

	public static uint NextUInt32()
	{
		byte[] array = new byte[4];
		SecureRandom.generator.GetBytes(array);
		return BitConverter.ToUInt32(array, 0);
	}

	public static long NextInt64()
	{
		byte[] array = new byte[8];
		SecureRandom.generator.GetBytes(array);
		return BitConverter.ToInt64(array, 0);
	}

	public static ulong NextUInt64()
	{
		byte[] array = new byte[8];
		SecureRandom.generator.GetBytes(array);
		return BitConverter.ToUInt64(array, 0);
	}

	public static double NextDouble()
	{
		byte[] array = new byte[8];
		SecureRandom.generator.GetBytes(array);
		// Dividing by 2048 leaves a 53-bit integer, and scaling it by the constant keeps the
		// result at least 0 and below 1.
		return 1.1102230246251565E-16 * (BitConverter.ToUInt64(array, 0) / 2048UL);
	}
}
