// Base class of every notify message (GarmeLia library; written from its callers).
// JsonConvert writes these fields as the reply's "_E", "_M" and "_R" keys.

namespace GarmeLia.Common
{
    public class BaseNotify
    {
        public int ErrorCode;
        public string ErrorMessage;
        public bool Result;
    }
}
