/*
 * Finds fields, methods and class attributes on an object's runtime type through reflection,
 * returning arrays, or null where no class attribute matches.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace BelveTro.Common
{
    public class Reflections
    {
        public Reflections()
        {
        }



        public static FieldInfo[] GetFieldsByType(Object Parent, Type TypeToFind)
        {
            // Instance members of any visibility; static fields are not returned.
            BindingFlags bindings = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            List<FieldInfo> list = new List<FieldInfo>();

            foreach (MemberInfo curMember in Parent.GetType().GetMembers(bindings))
            {
                FieldInfo formField = curMember as FieldInfo;
                // Exact type equality: a field declared as a subclass of TypeToFind is not
                // returned.
                if (formField != null && formField.FieldType.Equals(TypeToFind))
                {
                    list.Add(formField);
                }
            }

            return list.ToArray();
        }

        public static MethodInfo[] GetMethodsWithAttribute(object Parent, Type AttributeToFind)
        {
            BindingFlags bindings = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            List<MethodInfo> list = new List<MethodInfo>();

            foreach (MethodInfo method in Parent.GetType().GetMethods(bindings))
            {
                // Any count above zero qualifies, so a method that carries the attribute several
                // times is still listed once.
                if (method.GetCustomAttributes(AttributeToFind, true).Length > 0)
                    list.Add(method);
            }

            return list.ToArray();

        }

        public static object GetClassAttribute(object Instance, Type AttributeType)
        {
            // false limits the search to the instance's own class, not its base classes. A missing
            // attribute gives null, and more than one trips the Trace assertion, after which the
            // first is returned if execution continues.
            object[] attributes =  Instance.GetType().GetCustomAttributes(AttributeType, false);
            if (attributes.Length == 0)
                return null;

            Trace.Assert(attributes.Length == 1, "nije predvidjeno da imam vise atributa istog tipa igdje");

            return attributes[0];

        }
    }
}
