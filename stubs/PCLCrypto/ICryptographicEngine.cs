// Stand-in for PCLCrypto: ICryptographicEngine, AES-CBC encryption with PKCS7 padding.
// With no IV given, an all-zero IV is used, so the same key decrypts what it encrypted.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public interface ICryptographicEngine
    {
        byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null);

        byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null);
    }

    internal sealed class CryptographicEngine : ICryptographicEngine
    {
        public byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null)
        {
            using (var aes = CreateAes(key))
            {
                return aes.EncryptCbc(data, iv ?? new byte[16], PaddingMode.PKCS7);
            }
        }

        public byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null)
        {
            using (var aes = CreateAes(key))
            {
                return aes.DecryptCbc(data, iv ?? new byte[16], PaddingMode.PKCS7);
            }
        }

        private static Aes CreateAes(ICryptographicKey key)
        {
            var aes = Aes.Create();
            aes.Key = ((SymmetricKey)key).KeyMaterial;
            return aes;
        }
    }
}
