namespace ZentaNo.Enumerations
{
    public enum ProductType
    {
        Unknown,
        Mobile,
        FixedLine,
        FixedLineLookALike,
        ISP
    }
}
