// Stand-in for PCLCrypto: SymmetricAlgorithm, the symmetric algorithms that can be opened (only AES-CBC with PKCS7 is used).
namespace PCLCrypto
{
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7,
    }
}
