/*
 * Sends queued commands to a server one at a time, as compressed and encrypted HTTP POST bodies,
 * and passes the decrypted JSON replies to a notify handler. The caller drives it by calling
 * Update repeatedly. _RequestCheck dequeues a CommandData when no request is in flight and starts
 * the send chain, and _ResponseCheck later handles whatever the asynchronous callbacks left on the
 * shared requestInfo. The response callback stores session, load-balancer and UID cookies and may
 * replace the encryption key and IV. A session cookie makes the same request be sent again on the
 * next Update.
 */
using MiniJSON;
using GarmeLia.Common;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace GarmeLia.Client
{
    public abstract class BaseWebClient
    {
        // url & handler
        protected string url;

        /// <summary>
        /// Supplies commands to send; when it is null, _RequestCheck never sends anything and
        /// RetryRequest does nothing.
        /// </summary>
        protected BaseRequestHandler requestHandler;
        /// <summary>
        /// When this is null, replies are still decrypted and decompressed, but they are not parsed
        /// or dispatched before requestInfo is cleared.
        /// </summary>
        protected BaseNotifyHandler notifyHandler;

        // Request 의 중복 방지
        private RequestInfo requestInfo;

        // Cookie
        private CookieContainer cookieContainer;
        /// <summary>
        /// These cookies are kept between requests and copied into each new request by
        /// GetCookieContainer, and each is replaced when a response carries a cookie with a
        /// matching name.
        /// </summary>
        private Cookie cookie_SessionID;
        private Cookie cookie_UID;
        private Cookie cookie_AWSELB;

        // TimeOut Interval
        private int requestTimeOutInterval;

        // Encrypt
        private string encryptKey;
        /// <summary>
        /// The key and IV start random for each instance and are replaced when EK or EI cookies
        /// arrive; the same pair encrypts requests and decrypts responses and the UID cookie.
        /// </summary>
        private string encryptIV;

        #region ------------------------------------------- virtual function
        protected abstract void OnException(Exception ex);

        protected abstract void OnNotFoundCommand(string command);

        /// <summary>
        /// Also receives any WebException raised in the write and response callbacks, not only
        /// timeouts; passing the given RequestInfo to RetryRequest queues its command again.
        /// </summary>
        protected abstract void OnRequestTimeOut(Exception ex, RequestInfo requestInfo);

        protected abstract void OnBeforeRequest(string commandName, string jsonData);

        protected abstract void OnBeforeRespone(string commandName, string jsonData);

        protected abstract void OnProtocolLog(string format, params System.Object[] args);
        #endregion


        // <<< Wait HttpWebRequest BeginGetRequestStream >>>
        private ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// Holds the encrypted body between _Request_Step1 and _WriteRequestCallback, which reads
        /// it on another thread.
        /// </summary>
        private string requestMessage = "";
        // <<< Wait HttpWebRequest BeginGetRequestStream >>>

        public BaseWebClient(BaseRequestHandler _requestHandler, BaseNotifyHandler _notifyHandler)
        {
            requestHandler = _requestHandler;
            notifyHandler = _notifyHandler;

            requestInfo = null;

            cookieContainer = new CookieContainer();
            cookie_SessionID = null;
            cookie_UID = null;
            cookie_AWSELB = null;
            // 60 * 1000 = 60000 milliseconds, used both as the HttpWebRequest timeout and as the
            // thread-pool wait on the response.
            requestTimeOutInterval = 60 * 1000;

            encryptKey = Encryptor.GetRandomEncryptKey();
            encryptIV = Encryptor.GetRandomEncryptIV();
        }

        public void SetUrl(string _url)
        {
            url = _url;
            OnProtocolLog("SetUrl : {0}", url);
        }

        public int TimeOutInterval
        {
            get { return requestTimeOutInterval; }
            set { requestTimeOutInterval = value; }
        }

        /// <summary>
        /// Starts at most one request per call and none while the current requestInfo reports
        /// IsRequest; a synchronous failure clears requestInfo so a later Update can dequeue the
        /// next command.
        /// </summary>
        private void _RequestCheck()
        {
            //.. Request 가 존재 하지 않을 경우
            if ((requestInfo != null && requestInfo.IsRequest) || requestHandler == null || requestHandler.Empty())            //.. Request 도중에 또 Request 를 할 수 없다
                return;

            //.. Queue 에서 입력값 대입
            CommandData commandData = requestHandler.Dequeue();

            if (commandData == null)
                return;

            try
            {
                OnBeforeRequest(commandData.Command, commandData.JsonData);

                // Must be assigned before _Request_Step1, which reads RequestData from it, and
                // before the callbacks, which update it.
                requestInfo = new RequestInfo(commandData);
                _Request_Step1();
            }
            catch (WebException wex)
            {
                if (wex.Status == WebExceptionStatus.Timeout)
                {
                    OnRequestTimeOut(wex, requestInfo);
                }
                else
                {
                    OnException(wex);
                }

                //.. Request 도중 에러가 발생하면 null 처리한다
                requestInfo = null;
            }
            catch (Exception ex)
            {
                OnException(ex);
                //.. Request 도중 에러가 발생하면 null 처리한다
                requestInfo = null;
            }
        }

        private void _Request_Step1()
        {
            // The body is compressed and then encrypted; _ResponseCheck reverses this by
            // decrypting and then decompressing.
            string compString = Compressor.Compress(requestInfo.RequestData);
            requestMessage = Encryptor.Encrypt(compString, encryptKey, encryptIV);

            _RequestStep2(url);
        }

        // callback used for TimeOut
        private void TimeoutCallback(object state, bool timedOut)
        {
            // timedOut is true only when the response did not complete within
            // requestTimeOutInterval; aborting makes the pending response end with a WebException,
            // which is handled in _FinishWebRequest.
            if (timedOut)
            {
                OnProtocolLog("TimeoutCallback ({0})", Thread.CurrentThread.ManagedThreadId);

                HttpWebRequest request = state as HttpWebRequest;
                if (request != null)
                {
                    request.Abort();
                }
            }
        }

        private bool _RequestStep2(string url)
        {
            OnProtocolLog("_RequestStep2 ({0})", Thread.CurrentThread.ManagedThreadId);

            HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);

            webRequest.Method = "POST";
            webRequest.ContentType = "application/json; charset=utf-8";
            webRequest.Timeout = requestTimeOutInterval;
            // A fresh container is built from the three stored cookies; the cookieContainer field
            // is not used here.
            webRequest.CookieContainer = GetCookieContainer();

            // Reset clears any signal left by an earlier request, so WaitOne blocks this thread
            // until _WriteRequestCallback signals, on success or on error.
            allDone.Reset();
            IAsyncResult getResult = webRequest.BeginGetRequestStream(new AsyncCallback(_WriteRequestCallback), webRequest);
            allDone.WaitOne();

            // Reading the response begins only after the body write has finished.
            getResult = webRequest.BeginGetResponse(new AsyncCallback(_FinishWebRequest), webRequest);

            // With executeOnlyOnce set to true the callback runs once; if the response completes
            // first, it runs with timedOut false and does nothing.
            ThreadPool.RegisterWaitForSingleObject(getResult.AsyncWaitHandle, TimeoutCallback, webRequest, requestTimeOutInterval, true);

            return true;
        }

        private void _WriteRequestCallback(IAsyncResult result)
        {
            OnProtocolLog("_WriteRequestCallback ({0})", Thread.CurrentThread.ManagedThreadId);

            HttpWebRequest requestObj = result.AsyncState as HttpWebRequest;
            try
            {
                using (var stream = requestObj.EndGetRequestStream(result))
                {
                    byte[] sendBytes = Encoding.UTF8.GetBytes(requestMessage);
                    stream.Write(sendBytes, 0, sendBytes.Length);
                    stream.Flush();
                    stream.Close();
                    allDone.Set();
                }
            }
            catch (WebException ex)
            {
                // Every path in this callback sets allDone, so _RequestStep2 does not stay
                // blocked.
                OnRequestTimeOut(ex, requestInfo);
                requestInfo = null;
                allDone.Set();
            }
            catch (Exception ex)
            {
                OnException(ex);
                requestInfo = null;
                allDone.Set();
            }
        }

        /// <summary>
        /// Runs on a callback thread. It only stores ResponseData and IsResponse, or sets IsReSend,
        /// for _ResponseCheck to act on during a later Update, and it ignores a response that
        /// arrives after requestInfo was cleared.
        /// </summary>
        private void _FinishWebRequest(IAsyncResult result)
        {
            OnProtocolLog("_FinishWebRequest ({0})", Thread.CurrentThread.ManagedThreadId);

            //.. 백버튼 막기 구현 단계에서 Clear 된 경우 예외처리
            if (requestInfo == null || !requestInfo.IsRequest)
                return;


            HttpWebRequest requestObj = result.AsyncState as HttpWebRequest;
            if (requestObj == null)
                return;

            try
            {
                // Response object needs to be cast to a HttpWebResponse to get at the cookies.
                var response = requestObj.EndGetResponse(result) as HttpWebResponse;
                if (response == null)
                    return;

                //.. Cookie List
                bool isResendCookie = true;
                // Session and load-balancer cookies are matched by a lowercase substring, so a
                // name such as "MySessionId" counts as a session cookie; EK and EI must match
                // exactly.
                foreach (Cookie cookie in response.Cookies)
                {
                    if (cookie.Name.ToLower().Contains("sessionid"))
                    {
                        OnProtocolLog("Cookie : ({0})", cookie.Name);
                        cookie_SessionID = cookie;
                        isResendCookie = false;
                    }
                    else if (cookie.Name.ToLower().Contains("awselb"))
                    {
                        OnProtocolLog("AWSELB : ({0}, {1})", cookie.Name, cookie.Value);
                        cookie_AWSELB = cookie;
                    }
                    else if (cookie.Name == "EK")
                    {
                        // The new key applies to the UID pass below and to every later request and
                        // response.
                        encryptKey = Encryptor.DefaultDecrypt(cookie.Value);
                        OnProtocolLog("Default .. NewKey received");
                    }
                    else if (cookie.Name == "EI")
                    {
                        encryptIV = Encryptor.DefaultDecrypt(cookie.Value);
                        OnProtocolLog("Default .. NewIV received");
                    }
                    else
                    {
                        OnProtocolLog("Cookie : ({0}, {1})", cookie.Name, cookie.Value);
                    }
                }

                //.. Cookie List
                foreach (Cookie cookie in response.Cookies)
                {
                    // This runs as a second pass so that EK and EI from the same response take
                    // effect before the UID is decrypted; the cookie's value is replaced with the
                    // plaintext before it is stored and sent on later requests.
                    if (cookie.Name.ToLower().Contains("uid"))
                    {
                        string encUID = cookie.Value;

                        cookie.Value = Encryptor.Decrypt(encUID, encryptKey, encryptIV);

                        cookie_UID = cookie;

                        OnProtocolLog("UID : ..{0} -> {1}", encUID, cookie.Value);
                    }
                }

                // When a session cookie arrived, the body is discarded, and the next
                // _ResponseCheck sends the same requestInfo again, now carrying that cookie.
                if (!isResendCookie)
                {
                    response.Close();
                    cookieContainer = GetCookieContainer();
                    requestInfo.IsReSend = true;
                    return;
                }

                // If you reached this point then status code was 200.
                using (var getResponseStreamReader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    // The data stays encrypted and compressed until _ResponseCheck runs on the
                    // caller's thread.
                    requestInfo.ResponseData = getResponseStreamReader.ReadToEnd();
                    requestInfo.IsResponse = true;
                }
            }
            catch (WebException ex)
            {
                OnRequestTimeOut(ex, requestInfo);
                requestInfo = null;
            }
            catch (Exception ex)
            {
                requestInfo = null;
                OnException(ex);
            }
        }

        /// <summary>
        /// Builds a new container on each call and skips unset cookies, so it is empty before any
        /// cookie has been received.
        /// </summary>
        private CookieContainer GetCookieContainer()
        {
            CookieContainer cookie_Container = new CookieContainer();
            if (cookie_SessionID != null)
            {
                cookie_Container.Add(cookie_SessionID);
            }
            if (cookie_UID != null)
            {
                cookie_Container.Add(cookie_UID);
            }

            if (cookie_AWSELB != null)
            {
                cookie_Container.Add(cookie_AWSELB);
            }

            return cookie_Container;
        }

        private void _ResponseCheck()
        {
            //.. Request 된 Data 가 없는 경우 수행하지 않는다
            if (requestInfo == null || !requestInfo.IsRequest)
                return;

            //.. ReSend
            if (requestInfo.IsReSend)
            {
                // The flag is cleared before the resend, so the next Update waits for the new
                // response instead of starting another send.
                requestInfo.IsReSend = false;
                try
                {
                    _Request_Step1();
                }
                catch (Exception ex)
                {
                    //.. Request 도중 에러가 발생하면 null 처리한다
                    requestInfo = null;
                    OnException(ex);
                }
                return;
            }

            //.. Response 되지 않았으면 수행하지 않는다
            if (!requestInfo.IsResponse)
                return;

            try
            {
                OnProtocolLog("_ResponseCheck Body : -- {0} -- {1}", requestInfo.ResponseData.Length, requestInfo.ResponseData);

                string jsonString = Encryptor.Decrypt(requestInfo.ResponseData, encryptKey, encryptIV);
                jsonString = Compressor.DeCompress(jsonString);

                if (notifyHandler != null)
                {
                    // Expects a JSON object at the top level; a failed cast falls to the catch,
                    // which clears requestInfo.
                    var json = (Dictionary<string, object>)Json.Deserialize(jsonString);

                    OnBeforeRespone(requestInfo.CommandName, jsonString);

                    // A false result from the handler is reported as an unknown command.
                    if (!notifyHandler.Response(requestInfo.CommandName, json))
                    {
                        OnNotFoundCommand(requestInfo.CommandName);
                    }
                }


                //.. RequestInfo 설정
                requestInfo = null;
            }
            catch (Exception ex)
            {
                requestInfo = null;
                OnException(ex);
            }
        }

        /// <summary>
        /// The response for a command is handled in a later call than the one that sent it, and the
        /// next command is dequeued only after _ResponseCheck has cleared requestInfo.
        /// </summary>
        public virtual void Update()
        {
            _RequestCheck();

            _ResponseCheck();
        }



        /// <summary>
        /// Hands the same CommandData to the request handler again, so it is sent when Update next
        /// finds no request in flight.
        /// </summary>
        public void RetryRequest(RequestInfo requestInfo)
        {
            if (requestInfo == null)
                return;

            if (requestHandler == null)
                return;

            CommandData commandData = requestInfo.CurCommandData;
            requestHandler.Enqueue(commandData);
        }




        /// <summary>
        /// Returns true only when the downloaded text and the first resolved address both equal the
        /// expected values; any exception is logged and gives false.
        /// </summary>
        private bool IsInternetConnected()
        {
            try
            {
                System.Net.WebClient client = new System.Net.WebClient();
                string reply = client.DownloadString("http://www.msftncsi.com/ncsi.txt");

                if (reply != "Microsoft NCSI")
                {
                    return false;
                }

                System.Net.IPHostEntry host = Dns.GetHostEntry("dns.msftncsi.com");
                if (host.AddressList.Length < 0 || host.AddressList[0].ToString() != "131.107.255.255")
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                OnProtocolLog(ex.ToString());
                return false;
            }

            return true;
        }
    }
}
