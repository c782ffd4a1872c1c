// Stand-in for PCLCrypto: ISymmetricKeyAlgorithmProviderFactory and ISymmetricKeyAlgorithmProvider, which open an
// algorithm and make keys for it.
using System;

namespace PCLCrypto
{
    public interface ISymmetricKeyAlgorithmProviderFactory
    {
        ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm);
    }

    public interface ISymmetricKeyAlgorithmProvider
    {
        ICryptographicKey CreateSymmetricKey(byte[] keyMaterial);
    }

    internal sealed class SymmetricKeyAlgorithmProviderFactory : ISymmetricKeyAlgorithmProviderFactory
    {
        public ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm)
        {
            return new SymmetricKeyAlgorithmProvider(algorithm);
        }
    }

    internal sealed class SymmetricKeyAlgorithmProvider : ISymmetricKeyAlgorithmProvider
    {
        public SymmetricKeyAlgorithmProvider(SymmetricAlgorithm algorithm)
        {
            Algorithm = algorithm;
        }

        public SymmetricAlgorithm Algorithm { get; }

        // AES takes 128, 192 or 256-bit keys.
        public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial)
        {
            if (keyMaterial == null || (keyMaterial.Length != 16 && keyMaterial.Length != 24 && keyMaterial.Length != 32))
            {
                throw new ArgumentException("An AES key must be 16, 24 or 32 bytes long.", nameof(keyMaterial));
            }
            return new SymmetricKey(keyMaterial);
        }
    }
}
