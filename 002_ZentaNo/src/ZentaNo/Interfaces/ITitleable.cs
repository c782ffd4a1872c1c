namespace ZentaNo.Interfaces
{
    public interface ITitleable
    {
        /// <summary>
        /// The market title of this resource. It is usually a simple string.
        /// </summary>
        string Title { get; set; }
    }
}
