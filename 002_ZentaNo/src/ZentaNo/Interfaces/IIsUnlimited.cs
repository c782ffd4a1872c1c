/*
 * An internal interface, visible only within this assembly, with one settable IsUnlimited flag.
 */
namespace ZentaNo.Interfaces
{
    interface IIsUnlimited
    {
        bool IsUnlimited { get; set; }
    }
}
