namespace ZentaNo.Navigation
{
	public enum BackNavigation
	{
		Back,
		CloseProcess,
		RestartProcess
	}
}
