// Stand-in for PCLCrypto: WinRTCrypto, the WinRT-style entry points.
namespace PCLCrypto
{
    public static class WinRTCrypto
    {
        public static ICryptographicBuffer CryptographicBuffer { get; } = new CryptographicBuffer();

        public static ISymmetricKeyAlgorithmProviderFactory SymmetricKeyAlgorithmProvider { get; } = new SymmetricKeyAlgorithmProviderFactory();

        public static ICryptographicEngine CryptographicEngine { get; } = new CryptographicEngine();
    }
}
