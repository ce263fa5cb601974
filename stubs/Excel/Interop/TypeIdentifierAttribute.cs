// Compile-time stand-in (see Interop.csproj): the declarations of Microsoft.reference.cs bind
// [TypeIdentifier] to this attribute, which has no meaning to the compiler, so their interfaces
// stay the program's own instead of becoming embedded interop types.
using System;

namespace Microsoft.Office.Interop.Excel
{
    [AttributeUsage(AttributeTargets.All)]
    class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute()
        {
        }

        public TypeIdentifierAttribute(string scope, string identifier)
        {
        }
    }
}
