// Stand-in for PCLCrypto: ICryptographicKey, a symmetric key made by ISymmetricKeyAlgorithmProvider.CreateSymmetricKey.
namespace PCLCrypto
{
    public interface ICryptographicKey
    {
    }

    internal sealed class SymmetricKey : ICryptographicKey
    {
        public SymmetricKey(byte[] keyMaterial)
        {
            KeyMaterial = (byte[])keyMaterial.Clone();
        }

        public byte[] KeyMaterial { get; }
    }
}
