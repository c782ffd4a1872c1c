/*
 * Names account kinds, including two aliases that reuse existing values.
 */
namespace ZentaNo.Enumerations
{
    public enum AccountType
    {
        None,
        Mobile,
        Business,
        FixedLine,
        FixedLineLookAlike,
        FixedLineAndMobile,
        /// <summary>
        /// Home shares FixedLine's value 3, so the two compare equal.
        /// </summary>
        Home = FixedLine,
        /// <summary>
        /// Select shares None's value 0.
        /// </summary>
        Select = None
    }
}
