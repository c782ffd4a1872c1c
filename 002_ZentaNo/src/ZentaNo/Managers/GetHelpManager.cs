/*
 * Implements IGetHelpManager, with no members of its own.
 */
namespace ZentaNo.Managers
{
	public class GetHelpManager : IGetHelpManager
	{
	}
}
