// Part of the stand-in for Mono.Android: Java.Lang.Object, the base of the Java objects the app holds and of its own
// classes that Java calls back (listeners). Here no Java object stands behind it.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Lets go of the Java object; here there is none.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
