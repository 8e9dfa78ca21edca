/*
 * Keeps one lazily created shared instance that owns a single CustomHttpReqeust, whose response
 * bodies are routed to OnReceived.
 */
using UnityEngine;

namespace Web
{
    public class WebManager
    {
        private static volatile WebManager _instance;

        CustomHttpReqeust _httpRequest;

        public WebManager()
        {
            _httpRequest = new CustomHttpReqeust();
            _httpRequest.Received += OnReceived;
        }

        public static WebManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new WebManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Runs on whichever thread completes the HTTP response, since it is attached directly to
        /// Received.
        /// </summary>
        public void OnReceived(string message)
        {
        }
    }
}
