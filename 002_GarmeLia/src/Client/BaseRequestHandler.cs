/*
 * Queues outgoing commands for BaseWebClient to take one at a time, each serialized to JSON and
 * stamped with an increasing seed.
 */
using GarmeLia.Common;
using System.Collections.Generic;

namespace GarmeLia.Client
{
    public class BaseRequestHandler
    {
        private int i32Seed = 0;

        private Queue<CommandData> requestQueue = new Queue<CommandData>();

        protected void _AddReqeust(string command, Dictionary<string, object> json)
        {
            // Adds a command only while the queue holds at most one entry; otherwise the command
            // is dropped and the seed does not advance. The first seed after ResetSeed is 1.
            if (requestQueue.Count <= 1)
            {
                CommandData data = new CommandData();
                data.Command = command;
                data.JsonData = MiniJSON.Json.Serialize(json);
                data.Seed = ++i32Seed;

                requestQueue.Enqueue(data);
            }
        }

        public void ResetSeed()
        {
            i32Seed = 0;
        }

        public bool Empty()
        {
            return requestQueue.Count == 0;
        }

        public CommandData Dequeue()
        {
            return requestQueue.Dequeue();
        }

        public void Enqueue(CommandData data)
        {
            requestQueue.Enqueue(data);
        }
    }
}
