using System.Collections.Generic;

namespace SelleDor.Unity
{
    /// <summary>
    /// Helper to build parameter list.
    /// </summary>
    internal sealed class ParamBuilder
    {
        private string appId;
        private string appKey;
        private string appSecret;
        private string appVersion;
        private string udid;
        private string accessToken;
        private string email;
        private string password;
        private string osVersion;
        /// <summary>
        /// Enum fields start at their zero value, which Build treats as unset for deviceCd and
        /// compares to NONE for the others.
        /// </summary>
        private Constants.DeviceCd deviceCd;
        private Constants.Locale locale;
        private Constants.YN jailbreak;
        private string extraInfo;
        private string deviceToken;
        private string inappId;
        private Constants.YN checkFirst;
        private string receipt;
        private string productId;
        private string payId;

        /// <summary>
        /// Constructs a new ParamBuilder to send request.
        /// </summary>
        /// <param name="accessToken">the access token to request</param>
        public ParamBuilder(string accessToken)
        {
            // Token-only form for calls made after login; app credentials stay null and so are
            // left out of Build.
            this.accessToken = accessToken;
        }

        /// <summary>
        /// Constructs a new ParamBuilder to login.
        /// </summary>
        /// <param name="appId">app id to request</param>
        /// <param name="appKey">app key to request</param>
        /// <param name="appSecret">app secret to request</param>
        public ParamBuilder(string appId, string appKey, string appSecret)
        {
            // Login form; no access token is set, so access_token is omitted unless AccessToken is
            // called later.
            this.appId = appId;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        /// <summary>
        /// Sets app id.
        /// </summary>
        /// <param name="appId">app id to request</param>
        public ParamBuilder AppId(string appId)
        {
            // Setters overwrite without checks and return this for chaining; calling one twice
            // keeps only the last value, and passing null or empty removes the key from Build.
            this.appId = appId;
            return this;
        }

        /// <summary>
        /// Sets app key.
        /// </summary>
        /// <param name="appKey">app key to request</param>
        public ParamBuilder AppKey(string appKey)
        {
            this.appKey = appKey;
            return this;
        }

        /// <summary>
        /// Sets app secret.
        /// </summary>
        /// <param name="appSecret">app secret to request</param>
        public ParamBuilder AppSecret(string appSecret)
        {
            this.appSecret = appSecret;
            return this;
        }

        /// <summary>
        /// Sets app version.
        /// </summary>
        /// <param name="appVersion">app version to request</param>
        public ParamBuilder AppVersion(string appVersion)
        {
            this.appVersion = appVersion;
            return this;
        }

        /// <summary>
        /// Sets udid.
        /// </summary>
        /// <param name="udid">udid to request</param>
        public ParamBuilder Udid(string udid)
        {
            this.udid = udid;
            return this;
        }

        /// <summary>
        /// Sets access token.
        /// </summary>
        /// <param name="accessToken">the access token to request</param>
        public ParamBuilder AccessToken(string accessToken)
        {
            this.accessToken = accessToken;
            return this;
        }

        /// <summary>
        /// Sets email.
        /// </summary>
        /// <param name="email">the email to request</param>
        public ParamBuilder Email(string email)
        {
            this.email = email;
            return this;
        }

        /// <summary>
        /// Sets password.
        /// </summary>
        /// <param name="password">the password to request</param>
        public ParamBuilder Password(string password)
        {
            this.password = password;
            return this;
        }

        /// <summary>
        /// Sets os version.
        /// </summary>
        /// <param name="osVersion">os version to request</param>
        public ParamBuilder OsVersion(string osVersion)
        {
            this.osVersion = osVersion;
            return this;
        }

        /// <summary>
        /// Sets device code.
        /// </summary>
        /// <param name="deviceCd">device code to request</param>
        public ParamBuilder DeviceCd(Constants.DeviceCd deviceCd)
        {
            this.deviceCd = deviceCd;
            return this;
        }

        /// <summary>
        /// Sets locale.
        /// </summary>
        /// <param name="locale">locale to request</param>
        public ParamBuilder Locale(Constants.Locale locale)
        {
            this.locale = locale;
            return this;
        }

        /// <summary>
        /// Sets jailbreak yn.
        /// </summary>
        /// <param name="jailbreak">jailbreak yn to request</param>
        public ParamBuilder Jailbreak(Constants.YN jailbreak)
        {
            this.jailbreak = jailbreak;
            return this;
        }

        /// <summary>
        /// Sets extra info.
        /// </summary>
        /// <param name="extraInfo">extra info to request</param>
        public ParamBuilder ExtraInfo(string extraInfo)
        {
            this.extraInfo = extraInfo;
            return this;
        }

        /// <summary>
        /// Sets device token.
        /// </summary>
        /// <param name="deviceToken">device token to request</param>
        public ParamBuilder DeviceToken(string deviceToken)
        {
            this.deviceToken = deviceToken;
            return this;
        }

        /// <summary>
        /// Sets inapp id.
        /// </summary>
        /// <param name="inappId">inapp id to request</param>
        public ParamBuilder InappId(string inappId)
        {
            this.inappId = inappId;
            return this;
        }

        /// <summary>
        /// Sets check first yn.
        /// </summary>
        /// <param name="checkFirst">check first yn to request</param>
        public ParamBuilder CheckFirst(Constants.YN checkFirst)
        {
            this.checkFirst = checkFirst;
            return this;
        }

        /// <summary>
        /// Sets receipt.
        /// </summary>
        /// <param name="receipt">receipt to request</param>
        public ParamBuilder Receipt(string receipt)
        {
            this.receipt = receipt;
            return this;
        }

        /// <summary>
        /// Sets product id.
        /// </summary>
        /// <param name="productId">product id to request</param>
        public ParamBuilder ProductId(string productId)
        {
            this.productId = productId;
            return this;
        }

        /// <summary>
        /// Sets pay id.
        /// </summary>
        /// <param name="payId">pay id to request</param>
        public ParamBuilder PayId(string payId)
        {
            this.payId = payId;
            return this;
        }

        /// <summary>
        /// Builds a param list to request.
        /// </summary>
        /// <returns>a param list to request.</returns>
        public IDictionary<string, string> Build()
        {
            // A fresh dictionary is made on each call, so Build can be called again after more
            // setters without earlier results changing.
            Dictionary<string, string> result = new Dictionary<string, string>();

            // Every string field is added only when neither null nor empty, so an empty string
            // cannot be sent to clear a value on the server; it is simply omitted.
            if (!string.IsNullOrEmpty(appId))
            {
                // Each key below is written once and all keys differ, so Add cannot throw on a
                // duplicate; adding a second entry with an existing key would throw.
                result.Add("app_id", appId);
            }

            if (!string.IsNullOrEmpty(appKey))
            {
                result.Add("app_key", appKey);
            }

            if (!string.IsNullOrEmpty(appSecret))
            {
                result.Add("app_secret", appSecret);
            }

            if (!string.IsNullOrEmpty(appVersion))
            {
                result.Add("app_ver", appVersion);
            }

            if (!string.IsNullOrEmpty(udid))
            {
                result.Add("udid", udid);
            }

            if (!string.IsNullOrEmpty(accessToken))
            {
                result.Add("access_token", accessToken);
            }

            if (!string.IsNullOrEmpty(email))
            {
                result.Add("email", email);
            }

            if (!string.IsNullOrEmpty(password))
            {
                // The wire key is "passwd", not "password"; changing it changes what the server
                // receives.
                result.Add("passwd", password);
            }

            if (!string.IsNullOrEmpty(osVersion))
            {
                result.Add("os_ver", osVersion);
            }

            // Device code is skipped when it equals the enum's default value, the member backed by
            // zero, rather than a named NONE member, so whichever device code sits at zero can
            // never be sent.
            if (deviceCd != default(Constants.DeviceCd))
            {
                // ToString sends the enum member's name, not its numeric value, so renaming a
                // DeviceCd member changes the text sent to the server.
                result.Add("device_cd", deviceCd.ToString());
            }

            // Locale is left out when still NONE, so a builder that never calls Locale sends no
            // locale key at all instead of an empty one.
            if (locale != Constants.Locale.NONE)
            {
                result.Add("locale", locale.ToString());
            }

            // YN values are sent by member name, and NONE means unset, so only an explicit choice
            // of the other members reaches the request.
            if (jailbreak != Constants.YN.NONE)
            {
                result.Add("jailbreak_yn", jailbreak.ToString());
            }

            if (!string.IsNullOrEmpty(extraInfo))
            {
                result.Add("extra_info", extraInfo);
            }

            if (!string.IsNullOrEmpty(deviceToken))
            {
                result.Add("device_token", deviceToken);
            }

            if (!string.IsNullOrEmpty(inappId))
            {
                result.Add("inapp_id", inappId);
            }

            // Same rule as jailbreak: check_first_yn appears only after CheckFirst was given
            // something other than NONE.
            if (checkFirst != Constants.YN.NONE)
            {
                result.Add("check_first_yn", checkFirst.ToString());
            }

            if (!string.IsNullOrEmpty(receipt))
            {
                result.Add("receipt", receipt);
            }

            if (!string.IsNullOrEmpty(productId))
            {
                result.Add("product_id", productId);
            }

            if (!string.IsNullOrEmpty(payId))
            {
                result.Add("pay_id", payId);
            }

            // Returned as IDictionary, but the caller gets the concrete Dictionary and may change
            // it without touching the builder's fields.
            return result;
        }
    }
}
