// Base class of every request message (GarmeLia library; written from its callers).
// The library adds no header fields to a request: JsonConvert.Serialize_BaseRequest writes nothing.

namespace GarmeLia.Common
{
    public class BaseRequest
    {
    }
}
