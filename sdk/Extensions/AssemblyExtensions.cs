using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Plugin.Sdk.Extensions
{
    internal static class AssemblyExtensions
    {
        /// <summary>
        /// The assembly's types that load: a plug-in may reference assemblies that its host lacks.
        /// </summary>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(type => type != null);
            }
        }
    }
}
