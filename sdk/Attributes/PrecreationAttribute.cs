using System;

namespace Plugin.Sdk.Attributes
{
    /// <summary>
    /// A component whose class carries it is created as soon as the container is built.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PrecreationAttribute : Attribute
    {
    }
}
