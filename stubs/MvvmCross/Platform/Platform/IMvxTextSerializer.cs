// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Platform): a text (JSON) serializer service.
using System;

namespace MvvmCross.Platform.Platform
{
    public interface IMvxTextSerializer
    {
        T DeserializeObject<T>(string inputText);

        string SerializeObject(object toSerialise);

        object DeserializeObject(Type type, string inputText);
    }
}
