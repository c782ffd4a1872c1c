/*
 * Interface with no members; GetHelpManager implements it.
 */
namespace ZentaNo.Managers
{
	public interface IGetHelpManager
	{
	}
}
