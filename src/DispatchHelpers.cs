/*
 * Copies a script-side array reached through COM late binding into a managed object array. The
 * "length" property is read first, and then each element is fetched by using its index as the
 * property name.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Welneza
{
    class DispatchHelpers
    {
        internal static object[] GetObjectArrayFrom__COMObjectArray(object comObject)
        {
            int Length = Convert.ToInt32(GetPropertyValue(comObject, "length"));
            object[] ReturnObjectArray = new object[Length];

            for (int i = 0; i < Length; i++)
            {
                ReturnObjectArray[i] = GetPropertyValue(comObject, i.ToString());
            }

            return ReturnObjectArray;
        }

        internal static object GetPropertyValue(object dispObject, string property)
        {
            object ReturnValue = null;
            // A COMException from the late-bound read is swallowed, so a member that cannot be
            // read yields null. A null length then converts to zero, which gives an empty array.
            try
            {
                Type ObjType = dispObject.GetType();
                ReturnValue = ObjType.InvokeMember(property,
                   BindingFlags.GetProperty, null, dispObject, null);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            return ReturnValue;
        }
    }
}
