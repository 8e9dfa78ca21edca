/*
 * Converts the error code, message and result of a BaseNotify to and from MiniJSON dictionaries
 * under the keys _E, _M and _R.
 */
using System.Collections.Generic;
using MiniJSON;

namespace GarmeLia.Common
{
    public class JsonConvert
    {
        static public void Serialize_BaseRequest(BaseRequest data, ref Dictionary<string, object> json)
        {

        }

        static public void Deserialize_BaseRequest(ref BaseRequest data, Dictionary<string, object> json)
        {

        }

        /// <summary>
        /// Builds a new dictionary and returns its JSON text; the ref overload writes the same
        /// three keys into the caller's dictionary, overwriting existing values.
        /// </summary>
        static public string Serialize_BaseNotify(BaseNotify data)
        {
            Dictionary<string, object> json = new Dictionary<string, object>();

            json["_E"] = data.ErrorCode;
            json["_M"] = data.ErrorMessage;
            json["_R"] = data.Result;

            return Json.Serialize(json);
        }
        
        static public void Serialize_BaseNotify(BaseNotify data, ref Dictionary<string, object> json)
        {
            json["_E"] = data.ErrorCode;
            json["_M"] = data.ErrorMessage;
            json["_R"] = data.Result;
        }
        
        static public void Deserialize_BaseNotify(ref BaseNotify data, Dictionary<string, object> json)
        {
            // Convert.ToInt32 accepts whichever numeric type the parser produced; a missing key
            // throws KeyNotFoundException, and a non-boolean _R throws InvalidCastException.
            data.ErrorCode = System.Convert.ToInt32(json["_E"]);
            data.ErrorMessage = (string)json["_M"];
            data.Result = (bool)json["_R"];
        }
    }
}
