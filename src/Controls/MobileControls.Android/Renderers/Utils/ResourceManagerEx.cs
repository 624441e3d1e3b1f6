/*
 * Turns a file title into an Android resource id. It strips the extension and reads, by
 * reflection, the public static field of that name on the given resource class.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MobileControls.Common.Utils;
namespace MobileControls.Android.Renderers.Utils
{
    internal static class ResourceManagerEx
    {
        internal static int IdFromTitle(string title, Type type)
        {
            // For example, "ic_home.png" becomes "ic_home", and a title without an extension is
            // used as it is.
            var resource = Path.GetFileNameWithoutExtension(title);
            return GetId(type, resource);
        }

        private static int GetId(Type type, string propertyName)
        {
            FieldInfo[] fieldInfos = type.GetFields();
            var fieldInfo = fieldInfos.FirstOrDefault(p => p.Name == propertyName);
            // When no field matches, the result is 0.
            if (fieldInfo != null)
                return (int)fieldInfo.GetValue(type);
            else
                return 0;
        }
    }
}
