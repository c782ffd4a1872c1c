// Stand-in for PCLCrypto: ICryptographicBuffer, cryptographically strong random bytes.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public interface ICryptographicBuffer
    {
        byte[] GenerateRandom(int length);
    }

    internal sealed class CryptographicBuffer : ICryptographicBuffer
    {
        public byte[] GenerateRandom(int length)
        {
            return RandomNumberGenerator.GetBytes(length);
        }
    }
}
