/*
 * Password-based AES helpers. CreateSalt makes random bytes, and CreateDerivedKey stretches a
 * password and salt into a key. Encrypt and Decrypt derive that key on each call and run AES in
 * CBC mode with PKCS7 padding. Decryption needs the same password and salt that were used to
 * encrypt, so the salt must be kept with the ciphertext.
 */
using System.Text;
using PCLCrypto;

namespace ZentaNo.Controls
{
	public static class Crypto
	{
		public static byte[] CreateSalt(int lengthInBytes)
		{
			return WinRTCrypto.CryptographicBuffer.GenerateRandom(lengthInBytes);
		}

		/// <summary>
		/// The defaults give a 32-byte key over 1000 iterations, and both AES methods rely on them.
		/// Changing either one stops data encrypted earlier from decrypting.
		/// </summary>
		public static byte[] CreateDerivedKey(string password, byte[] salt, int keyLengthInBytes = 32, int iterations = 1000)
		{
			return NetFxCrypto.DeriveBytes.GetBytes(password, salt, iterations, keyLengthInBytes);
		}

		public static byte[] EncryptAes(string data, string password, byte[] salt)
		{
			var key = CreateDerivedKey(password, salt);
			var symAlg = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
			var cKey = symAlg.CreateSymmetricKey(key);
			return WinRTCrypto.CryptographicEngine.Encrypt(cKey, Encoding.UTF8.GetBytes(data));
		}

		public static string DecryptAes(byte[] data, string password, byte[] salt)
		{
			var key = CreateDerivedKey(password, salt);
			var symAlg = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
			var cKey = symAlg.CreateSymmetricKey(key);
			var result = WinRTCrypto.CryptographicEngine.Decrypt(cKey, data);
			return Encoding.UTF8.GetString(result, 0, result.Length);
		}
	}
}
