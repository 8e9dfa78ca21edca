/*
 * Subclasses dispatch a decoded reply by command name and return false when it is unhandled.
 */
using System.Collections.Generic;

namespace GarmeLia.Client
{
    public abstract class BaseNotifyHandler
    {
        public abstract bool Response(string command, Dictionary<string, object> json);
    }
}
