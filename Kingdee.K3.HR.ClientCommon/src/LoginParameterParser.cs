/*
 * Splits a login parameter string such as 'a=1&b=2' into a key-to-value table. ParseParameter
 * splits on '&' or on a given separator, skips empty pieces and passes each remaining piece to
 * FillParameter. Repeated calls add to the same table, which GetParameterValue and
 * GetParameterCollection read back.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Kingdee.K3.HR.ClientCommon
{
    /// <summary>
    /// 将即时通讯客户端参数分解为单个参数
    /// </summary>
    public class LoginParameterParser
    {
        private Hashtable _paramCollection;
        public LoginParameterParser()
        {
            _paramCollection = new Hashtable();
        }
        public void ParseParameter(string loginParam)
        {
            ParseParameter(loginParam, "&");
        }
        public void ParseParameter(string loginParam, string separator)
        {
            // StringSplitOptions.None keeps the empty pieces made by doubled separators; the loop
            // skips them.
            string [] keyValues = loginParam.Split(new string []{separator}, StringSplitOptions.None );
            foreach (string keyValue in keyValues)
            {
                if (keyValue.Length == 0)
                {
                    continue ;
                }
                FillParameter(keyValue);
            }
        }
        public Hashtable GetParameterCollection()
        {
            // Returns the live table, so changes a caller makes show up in later lookups.
            return _paramCollection;
        }
        /// <summary>
        /// 返回参数值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetParameterValue(string key)
        {
            string value = string.Empty ;
            if (_paramCollection.ContainsKey(key))
            {
                value = _paramCollection[key].ToString();
            }
            return value;
        }
        private void FillParameter(string str)
        {
            string key = string.Empty ;
            string value = string.Empty ;

            // Only the first '=' divides key from value, so 'url=a=b' stores 'a=b'. A piece with
            // no '=', or with an empty key, is ignored.
            int separatorIndex = str.IndexOf('=');
            if(separatorIndex < 0)
            {
                return ;
            }
            key = str.Remove(separatorIndex);
            value = str.Remove(0, separatorIndex + 1);

            // The first value for a key is kept and later duplicates are skipped, so Hashtable.Add
            // never sees a repeated key.
            if (key.Length > 0 && !_paramCollection.ContainsKey(key))
            {
                _paramCollection.Add(key, value);
            }
        }
    }
}
