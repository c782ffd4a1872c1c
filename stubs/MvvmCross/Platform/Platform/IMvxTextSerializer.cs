// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Platform): a text (JSON) serializer service.

namespace MvvmCross.Platform.Platform
{
    public interface IMvxTextSerializer
    {
        /// <summary>
        /// MvvmCross's interface also declares DeserializeObject; this stub has only
        /// SerializeObject.
        /// </summary>
        string SerializeObject(object toSerialise);
    }
}
