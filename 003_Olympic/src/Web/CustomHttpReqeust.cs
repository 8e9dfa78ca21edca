/*
 * Sends one HTTP request asynchronously with HttpWebRequest and passes the response body to
 * Received. GET puts the request string after '?' and goes straight to the response. POST first
 * gets the request stream, writes the string as the body, then asks for the response. Each
 * response wait is paired with a thread-pool wait that aborts the request after its Timeout. Any
 * exception along the way shows a localized popup whose OK button returns to the Title scene.
 */
using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Threading;

namespace Web
{
    public class CustomHttpReqeust
    {
        // 30초에 상당하는 밀리세컨드
        public const int kDefaultTimeout = 1000 * 30;

        /// <summary>
        /// Member names are sent as the HTTP method through ToString, so they must match the verbs.
        /// </summary>
        public enum MethodType
        {
            GET = 1,
            POST = 2,
        }

        /// <summary>
        /// The latest request; each POST's callback writes its own body and waits on its own request,
        /// so a new Request does not disturb one still pending.
        /// </summary>
        HttpWebRequest _webRequest;

        /// <summary>
        /// Invoked with the full response text on the thread that completes the asynchronous
        /// response.
        /// </summary>
        public Action<string> Received;

        public CustomHttpReqeust()
        { 
        }

        public void Request(string url, string request, MethodType method = MethodType.POST, int timeout = kDefaultTimeout)
        {
            try
            {
                string HTML_String = request;

                switch (method)
                {
                    case MethodType.GET:
                        {
                            // For example, a request string "a=1&b=2" is appended to the url as
                            // "?a=1&b=2".
                            _webRequest = (HttpWebRequest)WebRequest.Create(url + "?" + HTML_String); ;
                            _webRequest.Method = method.ToString();
                            _webRequest.Timeout = timeout;
                            _BeginResponse(_webRequest);
                        }
                        break;
                    case MethodType.POST:
                        {
                            _webRequest = (HttpWebRequest)WebRequest.Create(url);
                            _webRequest.Method = method.ToString();
                            // The POST body is written as UTF-8 in _WriteRequestCallback once the request
                            // stream is available.
                            _webRequest.ContentType = "application/x-www-form-urlencoded";
                            _webRequest.Timeout = timeout;

                            // The request object travels as async state, and _WriteRequestCallback
                            // reads it back from there.
                            IAsyncResult result = _webRequest.BeginGetRequestStream(r => _WriteRequestCallback(r, HTML_String), _webRequest);
                        }
                        break;
                }
            }
            catch (Exception)
            {
                // Only failures while creating or starting the request reach this catch.
                // Asynchronous failures are caught inside the callbacks.
                ErrorMessageBox();
            }
        }

        /// <summary>
        /// The timeout is enforced here by hand because HttpWebRequest.Timeout governs only
        /// synchronous calls, not BeginGetResponse.
        /// </summary>
        void _BeginResponse(HttpWebRequest webRequest)
        {
            // 서버가 응답할 때까지 대기합니다.
            IAsyncResult asyncReceive = webRequest.BeginGetResponse(_AsyncFinishWebRequest, webRequest);

            // 서버 응답에 지정된 timeout 시간 동안  기다리고 만약 타임아웃 되면 _AsyncTimeoutCallback 를 호출하여 reqeust 를 중단시킨다.
            ThreadPool.RegisterWaitForSingleObject(asyncReceive.AsyncWaitHandle, _AsyncTimeoutCallback, webRequest, webRequest.Timeout, true);
        }

        void _AsyncFinishWebRequest(IAsyncResult result)
        {
            try
            {
                HttpWebRequest webRequest = result.AsyncState as HttpWebRequest;
                if (webRequest != null)
                {
                    // After Abort from the timeout, EndGetResponse throws and the catch shows the
                    // popup. The using blocks dispose the response and its reader.
                    using (HttpWebResponse response = webRequest.EndGetResponse(result) as HttpWebResponse)
                    {
                        using (StreamReader _responseStream = new StreamReader(response.GetResponseStream()))
                        {
                            string message = _responseStream.ReadToEnd();
                            // 콜백
                            Received(message);
                        }
                    }
                }
            }
            catch (Exception)
            {
                ErrorMessageBox();
            }
        }

        void _AsyncTimeoutCallback(object state, bool timeout)
        {
            // timeout is false when the response completed first. The wait is registered to run
            // once, so this fires a single time.
            if (timeout)
            {
                HttpWebRequest httpRequest = state as HttpWebRequest;
                if (httpRequest != null)
                {
                    httpRequest.Abort();
                }
            }
        }

        void _WriteRequestCallback(IAsyncResult result, string requestMessage)
        {
            try
            {
                HttpWebRequest webRequest = result.AsyncState as HttpWebRequest;

                using (Stream requestStream = webRequest.EndGetRequestStream(result))
                {
                    // The body this request was made with, even if a later Request has started.
                    byte[] requestmessageData = System.Text.Encoding.UTF8.GetBytes(requestMessage);
                    requestStream.Write(requestmessageData, 0, requestmessageData.Length);
                    requestStream.Flush();
                }

                // The response is requested only after the body is fully written and the stream is
                // closed.
                _BeginResponse(webRequest);
            }
            catch (Exception)
            {
                ErrorMessageBox();
            }
        }

        /// <summary>
        /// Every failure path ends here, so a refused connection, a timeout and an exception in a
        /// Received handler all show the same message.
        /// </summary>
        void ErrorMessageBox()
        {
            string message = I2.Loc.LocalizationManager.GetTermTranslation("MessageBox_SendTimeOut");
            MessageBoxManager.Instance.PlayOkPopup(message, GoTitle);
        }

        void GoTitle()
        {
            SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.Title);
        }
    }
}
