// Part of the stand-in for Mono.Android: Java.Interop.ExportAttribute, which exposes a method to Java under a name
// (test tooling calls it by that name). The device's `invoke <name>` command calls such methods of the activity.
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
        /// <summary>
        /// The name the method is called by.
        /// </summary>
        public string Name { get; }

        public ExportAttribute(string name)
        {
            Name = name;
        }
    }
}
