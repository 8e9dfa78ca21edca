/*
 * Holds one in-flight command: its serialized request envelope, the reply text, and the flags
 * BaseWebClient uses to pass progress between its callback thread and Update.
 */
using System.Collections.Generic;
using GarmeLia.Common;
using MiniJSON;

namespace GarmeLia.Client
{
    public class RequestInfo
    {
        /// <summary>
        /// Volatile because callbacks on a pool thread set these flags while Update reads them on
        /// another thread.
        /// </summary>
        private volatile bool isRequest = false;
        private volatile bool isResponse = false;
        private volatile bool isReSend = false;

        //.. RequestData
        CommandData currentCommand = null;

        //.. Json
        private string requestData = null;
        private string responseData = null;

        public RequestInfo(CommandData command)
        {
            isRequest = true;
            isResponse = false;
            isReSend = false;

            currentCommand = command;

            // The command's JSON is nested as a string under _D, so the payload is encoded twice;
            // the seed under _S comes from BaseRequestHandler and starts at 1.
            var request = new Dictionary<string, object>
            {
                { "_C", currentCommand.Command },
                { "_D", currentCommand.JsonData },
                { "_S", currentCommand.Seed }
            };
            requestData = Json.Serialize(request);

            responseData = "";
        }

        /// <summary>
        /// 1 회 패킷 공유를 하지 않기위해 Seed 초기화
        /// </summary>
        public void ResetSeed()
        {
            // The seed is changed in the CommandData and, through a deserialize-edit-serialize
            // round trip, in RequestData, because RequestData is what gets sent.
            currentCommand.Seed = 0;

            var request = (Dictionary<string, object>)Json.Deserialize(requestData);
            request["_S"] = 0;
            requestData = Json.Serialize(request);
        }

        public bool IsRequest => isRequest;
        public bool IsReSend { get { return isReSend; } set { isReSend = value; } }
        public bool IsResponse { get { return isResponse; } set { isResponse = value; } }
        public string CommandName => currentCommand.Command;
        public string RequestData => requestData;
        public string ResponseData { get { return responseData; } set { responseData = value; } }
        public CommandData CurCommandData => currentCommand;
    }
}
