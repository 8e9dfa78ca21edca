// One queued request (GarmeLia library; written from its callers): the command name, its
// serialized JSON and the request seed.

namespace GarmeLia.Common
{
    public class CommandData
    {
        public string Command;
        public string JsonData;
        public int Seed;
    }
}
