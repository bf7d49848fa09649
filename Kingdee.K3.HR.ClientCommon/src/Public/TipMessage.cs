using System;
using System.Text;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 提示信息的显示方式
    /// </summary>
    public enum TipMessageShowType
    {
        /// <summary>对话框</summary>
        MessageBox,
        /// <summary>状态栏</summary>
        StatusBar
    }

    /// <summary>
    /// 提示信息：正文，及"高级"中显示的详细内容(或引发它的异常)
    /// </summary>
    public class TipMessage
    {
        private string _text = "";
        private readonly StringBuilder _advance = new StringBuilder();
        private Exception _exception;

        /// <summary>正文</summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>详细内容</summary>
        public string Advance
        {
            get { return _advance.ToString(); }
            set
            {
                _advance.Length = 0;
                _advance.Append(value);
            }
        }

        /// <summary>引发提示的异常</summary>
        public Exception Exception
        {
            get { return _exception; }
            set { _exception = value; }
        }

        /// <summary>是否有详细内容</summary>
        public bool HasAdvance
        {
            get { return _advance.Length > 0; }
        }

        /// <summary>追加详细内容</summary>
        public void AppendAdvance(string text)
        {
            _advance.Append(text);
        }

        /// <summary>追加一行详细内容</summary>
        public void AppendAdvanceLine(string text)
        {
            _advance.AppendLine(text);
        }
    }
}
