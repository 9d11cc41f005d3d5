using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES encoding of the save text: AES-256-CBC with PKCS7 padding, a fresh IV written before the
/// cipher text, all in Base64. The text never starts with a line break, which is how PlayerData
/// tells it from a plain save.
/// </summary>
public class FileEncryption
{
	static readonly byte[] Key = Encoding.UTF8.GetBytes("Survivor2-SaveFile-Aes256-Key-01");

	public static string AesEncrypt(string Text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			aes.GenerateIV();
			byte[] Plain = Encoding.UTF8.GetBytes(Text);
			byte[] Cipher = aes.EncryptCbc(Plain, aes.IV, PaddingMode.PKCS7);
			byte[] Data = new byte[aes.IV.Length + Cipher.Length];
			Buffer.BlockCopy(aes.IV, 0, Data, 0, aes.IV.Length);
			Buffer.BlockCopy(Cipher, 0, Data, aes.IV.Length, Cipher.Length);
			return Convert.ToBase64String(Data);
		}
	}

	public static string AesDecrypt(string Text)
	{
		byte[] Data = Convert.FromBase64String(Text.Trim());
		using (Aes aes = Aes.Create())
		{
			aes.Key = Key;
			byte[] IV = new byte[aes.BlockSize / 8];
			Buffer.BlockCopy(Data, 0, IV, 0, IV.Length);
			byte[] Plain = aes.DecryptCbc(new ReadOnlySpan<byte>(Data, IV.Length, Data.Length - IV.Length), IV, PaddingMode.PKCS7);
			return Encoding.UTF8.GetString(Plain);
		}
	}
}
