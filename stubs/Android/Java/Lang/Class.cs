// Stand-in for Mono.Android's Java.Lang.Class: names the .NET type that stands for a Java class.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private Class(Type type)
        {
            Type = type;
        }

        public Type Type { get; }

        public string Name => Type.FullName;

        public static Class FromType(Type type) => new Class(type);

        // A declared Java field by name. Only the managed fields of the .NET type exist here; any other name is not
        // found, as Java reports it.
        public Java.Lang.Reflect.Field GetDeclaredField(string name)
        {
            var field = Type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (field == null)
                throw new NoSuchFieldException(name);
            return new Java.Lang.Reflect.Field(field);
        }

        public override string ToString() => "class " + Name;
    }
}

namespace Java.Lang
{
    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Field : Java.Lang.Object
    {
        private readonly System.Reflection.FieldInfo _field;

        internal Field(System.Reflection.FieldInfo field)
        {
            _field = field;
        }

        public bool Accessible { get; set; }

        public void Set(Java.Lang.Object obj, Java.Lang.Object value) => _field.SetValue(obj, value);
    }
}
