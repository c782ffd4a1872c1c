/*
 * Defines a user model type with no state or behaviour beyond construction.
 */
namespace ZentaNo.Models
{
    public class PrirodexUser
    {
        /// <summary>
        /// Takes no arguments and sets nothing.
        /// </summary>
        public PrirodexUser()
        {

        }
    }
}
