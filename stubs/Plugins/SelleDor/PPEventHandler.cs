// Stand-in for the SelleDor SDK's callback holder (the SDK ships it beside PPPlugController; it is not in
// the repo): SelleDor.Unity.PPEventHandler, a pair of success/fail actions, written from its callers.
// Its static constructor also puts the native side's stand-in (PPFacadeStandIn) in place, so the Java
// facade answers before the first request reaches it.
using System;

namespace SelleDor.Unity
{
    public class PPEventHandler
    {
        private readonly Action<string> m_onSuccess;
        private readonly Action<string> m_onFail;

        static PPEventHandler()
        {
            PPFacadeStandIn.Register();
        }

        public PPEventHandler(Action<string> onSuccess, Action<string> onFail)
        {
            m_onSuccess = onSuccess;
            m_onFail = onFail;
        }

        public void Success(string msg)
        {
            if (null != m_onSuccess)
            {
                m_onSuccess(msg);
            }
        }

        public void Fail(string msg)
        {
            if (null != m_onFail)
            {
                m_onFail(msg);
            }
        }
    }
}
