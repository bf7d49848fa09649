/*
 * Splits a K3 connection string into a key-to-value table and can rebuild it with a different user
 * ID and language. The constructor stores the raw text and parses it at once. ParseK3String first
 * pulls out the braced entry that holds the database connection string, then takes the
 * semicolon-terminated pairs, and finally any trailing pair that has no semicolon. The typed
 * properties and ConvertConnectString all read through the string indexer, so a missing key comes
 * back as an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions ; 

namespace Kingdee.K3.HR.ClientCommon
{
    /// <summary>
    /// K3 连接字符串分解器
    /// </summary>
    public class K3ConnectStringParser
    {
        private Hashtable _hashTable;
        private string _k3connectString = string.Empty;
        /// <summary>
        /// Parsing runs inside the constructor, so a key that appears twice in the input makes
        /// Hashtable.Add throw ArgumentException here.
        /// </summary>
        public K3ConnectStringParser(string k3ConnectString)
        {
            _hashTable = new Hashtable();
            _k3connectString = k3ConnectString;
            ParseK3String();
        }

        #region Properties
        /// <summary>
        /// 得到数据库连接字符串
        /// </summary>
        public string DBConnectString
        {
            get
            {
                return this["ConnectString"];
            }
        }
        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID
        {
            get
            {
                // An absent UserID reaches Convert.ToInt32 as an empty string, which it rejects
                // with a FormatException.
                return Convert.ToInt32(this["UserID"]);
            }
        }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get
            {
                return this["UserName"];
            }
        }
        /// <summary>
        /// 语言编码
        /// </summary>
        public string Language
        {
            get
            {
                return this["Language"];
            }
        }
        #endregion

        public string this[string key]
        {
            get
            {
                object entry = _hashTable[key];
                if (entry == null)
                {
                    return string.Empty;
                }
                return entry.ToString();
            }
        }

        /// <summary>
        /// 分解连接字符串
        /// </summary>
        private void ParseK3String()
        {
            string patternString = ".+=\\{.*\\};";
            string orgString = _k3connectString;

            // Leftmost matching starts the match at the beginning of the text, and the greedy
            // parts stretch it to the last '};'. Example: for
            // 'ConnectString={Provider=SQLOLEDB.1;Data Source=x};UserName=a' the match is
            // 'ConnectString={Provider=SQLOLEDB.1;Data Source=x};'.
            Match m = System.Text.RegularExpressions.Regex.Match(orgString, patternString);
            if(m.Success )
            {
                string tempStr = m.Value;
                // A count of 2 cuts only at the first '=', so the '=' signs inside the braces stay
                // in the value. Key 'ConnectString', value '{Provider=SQLOLEDB.1;Data Source=x};'.
                string[] arr = tempStr.Split(new char[] { '=' }, 2);
                if (arr.Length == 2)
                {
                    string key = arr[0];
                    string value = arr[1];
                    // Dropping the first character and the last two leaves
                    // 'Provider=SQLOLEDB.1;Data Source=x'. The next line then leaves 'Data
                    // Source=x'.
                    value = value.Substring(1, value.Length - 3);//去除"{" 和 "}；"两符号
                    value = value.Replace("Provider=SQLOLEDB.1;", string.Empty);
                    _hashTable.Add(key, value);
                }
                // The braced entry is cut out so that the pairs inside it are not parsed again by
                // the loop below.
                orgString = orgString.Remove(m.Index, m.Length);
            }

            //解析分号式字符串为HashTable, [^=]+=[^;]*; 必须最后一个分号; 否则得不到值
            patternString = "[^=]+=[^;]*;";
            // Each pass matches the first remaining 'key=value;' run, stores it without its
            // semicolon, removes it and matches again on the shorter text. For example,
            // 'UserName=a;UserID=1' yields UserName=a and leaves 'UserID=1'.
            m = System.Text.RegularExpressions.Regex.Match(orgString, patternString);
            while(m.Success )
            {
                string tempStr = m.Value.Remove(m.Value.Length-1,1);
                AddToHashTable(tempStr, _hashTable);
                orgString = orgString.Remove(m.Index, m.Length);
                m = System.Text.RegularExpressions.Regex.Match(orgString, patternString);
            }
            
            //解析最后一个分号
            if (orgString.Length > 0)
            {
                // Whatever the loop could not match, such as a final 'UserID=1' with no semicolon,
                // is stored here if it contains '='.
                AddToHashTable(orgString, _hashTable);
            }
            
        }
        private void AddToHashTable(string matchString, Hashtable hashTable)
        {
            // Only the first '=' separates key from value. Text with no '=' is dropped without
            // error.
            string [] arr = matchString.Split(new char[]{'='}, 2);
            if(arr.Length == 2) 
            {
                hashTable.Add(arr[0], arr[1]);
            }
        }
        public IDictionaryEnumerator GetEnumerator()
        {
            return _hashTable.GetEnumerator();
        }

        public override string ToString()
        {
            return _k3connectString;
        }
        

        /// <summary>
        /// 以指定的用户ID和语言重新生成连接字符串
        /// </summary>
        /// <returns></returns>
        public string ConvertConnectString(string uID, string language )
        {
            // Writes eight keys in a fixed order, taking the user ID and language from the
            // arguments and the rest from parsed values. Keys not listed here are dropped, absent
            // ones are written with empty values, and the provider segment removed while parsing
            // is not restored.
            StringBuilder sbConfigEntry = new StringBuilder();
            sbConfigEntry.Append("ConnectString={").Append(DBConnectString).Append("};");
            sbConfigEntry.Append("UserName=").Append(UserName).Append(";");
            sbConfigEntry.Append("UserID=").Append(uID).Append(";");
            sbConfigEntry.Append("DBMS Name=").Append(this["DBMS Name"]).Append(";");
            sbConfigEntry.Append("DBMS Version=").Append(this["DBMS Version"]).Append(";");
            sbConfigEntry.Append("AcctType=").Append(this["AcctType"]).Append(";");
            sbConfigEntry.Append("SubID=").Append(this["SubID"]).Append(";");
            sbConfigEntry.Append("Language=").Append(language).Append(";");
            return sbConfigEntry.ToString();
        }


    }

}
