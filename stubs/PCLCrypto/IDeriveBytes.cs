// Stand-in for PCLCrypto: IDeriveBytes, PBKDF2 (RFC 2898) with HMAC-SHA1, as .NET's Rfc2898DeriveBytes.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public interface IDeriveBytes
    {
        byte[] GetBytes(string keyMaterial, byte[] salt, int iterations, int countBytes);
    }

    internal sealed class DeriveBytes : IDeriveBytes
    {
        public byte[] GetBytes(string keyMaterial, byte[] salt, int iterations, int countBytes)
        {
            return Rfc2898DeriveBytes.Pbkdf2(keyMaterial, salt, iterations, HashAlgorithmName.SHA1, countBytes);
        }
    }
}
