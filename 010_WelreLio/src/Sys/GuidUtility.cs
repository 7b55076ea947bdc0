using System;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.Sys
{
	/// <summary>
	/// Name-based Guids (RFC 4122, version 5): the same namespace and name give the same Guid.
	/// </summary>
	public static class GuidUtility
	{
		public static Guid Create(Guid namespaceId, string name)
		{
			byte[] ns = namespaceId.ToByteArray();
			SwapByteOrder(ns);
			byte[] nameBytes = Encoding.UTF8.GetBytes(name);
			byte[] input = new byte[ns.Length + nameBytes.Length];
			Buffer.BlockCopy(ns, 0, input, 0, ns.Length);
			Buffer.BlockCopy(nameBytes, 0, input, ns.Length, nameBytes.Length);

			byte[] hash = SHA1.HashData(input);
			byte[] guid = new byte[16];
			Array.Copy(hash, 0, guid, 0, 16);
			guid[6] = (byte)((guid[6] & 0x0F) | 0x50);
			guid[8] = (byte)((guid[8] & 0x3F) | 0x80);
			SwapByteOrder(guid);
			return new Guid(guid);
		}

		// Guid.ToByteArray is little-endian in its first three fields; RFC 4122 hashes network order.
		private static void SwapByteOrder(byte[] guid)
		{
			Swap(guid, 0, 3);
			Swap(guid, 1, 2);
			Swap(guid, 4, 5);
			Swap(guid, 6, 7);
		}

		private static void Swap(byte[] b, int i, int j)
		{
			byte t = b[i];
			b[i] = b[j];
			b[j] = t;
		}
	}
}
