/*
 * Computes MD5 digests as 32-character lowercase hex strings from a string, a byte array or a
 * stream. It checks a digest against an expected hex string, ignoring case. String input is
 * encoded with Encoding.Default, so the same text may hash differently where the default encoding
 * differs.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public static class MD5Hash
{
	public static string Get(string input)
	{
		return Get(Encoding.Default.GetBytes(input));
	}
	public static string Get(byte[] input)
	{
		MD5 md5 = MD5.Create();
		byte[] hash = md5.ComputeHash(input);
		StringBuilder sb = new StringBuilder();
		foreach(byte b in hash)
		{      
			// "x2" writes each of the 16 hash bytes as two lowercase hex digits.
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
	public static string Get(Stream stream)
	{
		MD5 md5 = MD5.Create();
		// Reads the stream from its current position to its end.
		byte[] hash = md5.ComputeHash(stream);
		StringBuilder sb = new StringBuilder();
		foreach(byte b in hash)
		{      
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}

	public static bool Verify(string input, string hash)
	{
		string hashOfInput = Get(input);
		StringComparer comparer = StringComparer.OrdinalIgnoreCase;
		// Ordinal ignore-case comparison lets an uppercase expected hash match the lowercase
		// output.
		return 0 == comparer.Compare(hashOfInput, hash);
	}
	public static bool Verify(byte[] input, string hash)
	{
		string hashOfInput = Get(input);
		StringComparer comparer = StringComparer.OrdinalIgnoreCase;
		return 0 == comparer.Compare(hashOfInput, hash);
	}
	public static bool Verify(Stream input, string hash)
	{
		string hashOfInput = Get(input);
		StringComparer comparer = StringComparer.OrdinalIgnoreCase;
		return 0 == comparer.Compare(hashOfInput, hash);
	}
}
