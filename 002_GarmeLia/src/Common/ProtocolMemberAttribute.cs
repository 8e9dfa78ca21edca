// Marks a class used inside protocol messages (GarmeLia library; written from its callers).
// Nothing reads it at run time.

using System;

namespace GarmeLia.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ProtocolMemberAttribute : Attribute
    {
    }
}
