// Stand-in for MvvmCross 4.x (MvvmCross.Platform): reflection helpers taking MvvmCross.Platform.BindingFlags, for
// code written against portable profiles. Instance and Static choose the kinds of field (neither: both); Public and
// NonPublic do not narrow the search, since the app's callers use them to reach private fields
// (CookieContainerSerializer reads private fields of CookieContainer). Fields of base classes are included
// unless DeclaredOnly is given.
using System;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Platform
{
    public static class MvxCrossCoreExtensions
    {
        public static FieldInfo GetField(this Type type, string name, BindingFlags flags)
        {
            return type.GetFields(flags).FirstOrDefault(f => f.Name == name);
        }

        public static FieldInfo[] GetFields(this Type type, BindingFlags flags)
        {
            var kinds = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            var instance = (flags & BindingFlags.Instance) != 0;
            var isStatic = (flags & BindingFlags.Static) != 0;
            if (instance || !isStatic)
            {
                kinds |= System.Reflection.BindingFlags.Instance;
            }

            if (isStatic || !instance)
            {
                kinds |= System.Reflection.BindingFlags.Static;
            }

            var fields = type.GetFields(kinds | System.Reflection.BindingFlags.DeclaredOnly);
            if ((flags & BindingFlags.DeclaredOnly) != 0)
            {
                return fields;
            }

            for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                fields = fields.Concat(baseType.GetFields(kinds | System.Reflection.BindingFlags.DeclaredOnly)).ToArray();
            }

            return fields;
        }
    }
}
