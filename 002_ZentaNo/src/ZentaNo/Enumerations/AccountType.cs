namespace ZentaNo.Enumerations
{
    public enum AccountType
    {
        None,
        Mobile,
        Business,
        FixedLine,
        FixedLineLookAlike,
        FixedLineAndMobile
    }
}
