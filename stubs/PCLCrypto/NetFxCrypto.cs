// Stand-in for PCLCrypto: NetFxCrypto, the .NET-Framework-style entry points.
namespace PCLCrypto
{
    public static class NetFxCrypto
    {
        public static IDeriveBytes DeriveBytes { get; } = new DeriveBytes();
    }
}
