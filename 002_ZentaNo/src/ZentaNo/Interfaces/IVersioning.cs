namespace ZentaNo.Interfaces
{
    public interface IVersioning
    {
        /// <summary>
        /// Gets the version and build number.
        /// </summary>
        string GetVersion();
    }
}
