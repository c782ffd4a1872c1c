/*
 * A class holding one private Hex string property and no behaviour.
 */
namespace ZentaNo.Utils
{
    public class Color
    {
        string Hex { get; set; }
    }
}
