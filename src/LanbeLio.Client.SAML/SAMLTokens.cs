/*
 * Holds the SAML session values in one process-wide instance: the JWT assertion, the access token
 * and its lifetime, and the token endpoint URL and Basic credential. SAMLAccessTokenUpdateManager
 * reads the endpoint values and the JWT, and writes the token and lifetime through the locked
 * setters.
 */
using System;


namespace LanbeLio.Client.SAML
{
    public class SAMLTokens
    {
        private static object _lock = new object();
        private static SAMLTokens _default = new SAMLTokens();
        public static SAMLTokens Default
        {
            get
            {
                if(_default == null)
                {
                    throw new Exception("Can't use the SAMLTokens before initialization");
                }

                return _default;
            }
        }

        private SAMLTokens() { }

        public string SP_SAML_JWT_COOKIE
		{
			get;
			set;
		}

        public string SP_SAML_AT_COOKIE
        {
            get;
            set;
        }

        public string SP_SAML_SSO_SESS_EXPIRE_UTC
		{
			get;
			set;
		}

        public int SP_SAML_AT_EXPIRE
        {
            get;
            set;
        }

        public DateTime SP_SAML_AT_EXPIRE_DATETIME_UTC
        {
            get;
            set;
        }

        public string SP_SAML_Excel_AT_URL
        {
            get;
            set;
        }

        public string SP_SAML_Excel_AT_AuthorizationHeader
        {
            get;
            set;
        }
 
        public void Set_SP_SAML_AT_COOKIE(string value)
        {
            lock(_lock)
            {
                SP_SAML_AT_COOKIE = value;
            }
        }

        public void Set_SP_SAML_AT_EXPIRE(int value)
        {
            lock(_lock)
            {
                SP_SAML_AT_EXPIRE = value;
                // Stores the lifetime in seconds and the absolute UTC expiry together under the
                // lock; for example, 3600 gives now plus one hour.
                SP_SAML_AT_EXPIRE_DATETIME_UTC = DateTime.UtcNow.AddSeconds(value);
            }
        }

        public void ClearTokens()
        {
            Set_SP_SAML_AT_COOKIE(string.Empty);
            Set_SP_SAML_AT_EXPIRE(0);
            // Overwrites, outside the lock, the UtcNow value set by the zero lifetime above.
            SP_SAML_AT_EXPIRE_DATETIME_UTC = DateTime.MinValue;
            SP_SAML_JWT_COOKIE = string.Empty;
            SP_SAML_SSO_SESS_EXPIRE_UTC = string.Empty;
        }
    }
}
