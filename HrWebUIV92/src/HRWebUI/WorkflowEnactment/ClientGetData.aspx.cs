/*
 * Serves small asynchronous requests from the workflow wizard and answers with bare text in place
 * of a rendered page. The `source` query value picks one of three actions. `sessionAddValue`
 * merges `key=value` pairs posted as XML into a Hashtable kept in Session under
 * `workFlowWizardInfo`. `sessionGetValue` returns that table as a query-string-like string.
 * `checkprocess` reports whether a process name or code is already taken. The other wizard pages
 * read the same session table, so values must be added here before those pages load.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml;

using Kingdee.ERP.HRMS.Web.Utils;

using Kingdee.Erp.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace HRWebUI.WorkflowEnactment
{
    /// <summary>
    /// 供客户端异步读写向导数据及检查流程。
    /// </summary>
    public class ClientGetData : KDBasePage
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.PrepareResources(typeof(ClientGetData));
            string returnValue = "";
            // An unknown or missing `source` matches no case, and the response is then an empty
            // string.
            switch (Request["source"])
            {
                case "sessionAddValue":
                    //添加session的值
                    XmlDocument xmlRequestDoc = new XmlDocument();
                    // With no resolver, `Load` does not fetch external DTDs or entities named in
                    // the posted body.
                    xmlRequestDoc.XmlResolver = null;
                    xmlRequestDoc.Load(Request.InputStream);
                    // Only the root element's concatenated text is used, and it is expected to
                    // hold the pipe-separated pair list.
                    this.AddSessionValue(xmlRequestDoc.DocumentElement.InnerText);
                    break;
                case "sessionGetValue":
                    //取出session的值
                    returnValue = this.GetSessionValueStr();
                    break;
                case "checkprocess":
                    //检查流程名称、流程编码是否存在
                    string processcode = Request["processcode"];
                    string processname = Request["processname"];
                    returnValue = CheckProcess(processcode, processname);
                    break;
            }

            // The buffer is cleared and the request ended, so the client receives only
            // `returnValue` and no page markup.
            this.Response.Clear();
            this.Response.Write(returnValue);
            this.Response.End();
        }


        /// <summary>
        /// Merges pairs such as `a=1|b=2|` into the session table, creating the table on first use.
        /// Empty segments, such as the one after a trailing pipe, are skipped. A key sent again
        /// replaces its earlier value.
        /// </summary>
        private void AddSessionValue(string tagNameAndValues)
        {
            Hashtable ht;
            if (this.Session["workFlowWizardInfo"] == null)
            {
                ht = new Hashtable();
            }
            else
            {
                ht = (Hashtable)this.Session["workFlowWizardInfo"];
            }
            string[] keyAndValues = tagNameAndValues.Split('|');
            foreach (string tagNameValue in keyAndValues)
            {
                if (tagNameValue.Length == 0)
                    continue;

                string[] keyValue = tagNameValue.Split('=');
                // Both branches leave the latest value stored under the key.
                if (ht[keyValue[0]] == null)
                {
                    ht.Add(keyValue[0], keyValue[1]);
                }
                else
                {
                    ht[keyValue[0]] = keyValue[1];
                }
            }
            // The table is written back so that a newly created one is kept in Session.
            this.Session["workFlowWizardInfo"] = ht;
        }

        /// <summary>
        /// Builds a string such as `?a=1&amp;b=2&amp;` from the session table, with a trailing
        /// `&amp;`. Pair order follows Hashtable enumeration, not insertion order, and values are
        /// not URL-encoded.
        /// </summary>
        private string GetSessionValueStr()
        {
            Hashtable htWorkInfo = (Hashtable)this.Session["workFlowWizardInfo"];
            StringBuilder result = new StringBuilder();
            result.Append("?");
            foreach (DictionaryEntry de in htWorkInfo)
            {
                result.Append(de.Key.ToString() + "=");
                result.Append(de.Value.ToString() + "&");
            }
            return result.ToString();
        }

        /// <summary>
        /// Checks the name first and then the code. If both are taken, only the code message is
        /// returned. An empty result means neither exists.
        /// </summary>
        private string CheckProcess(string code, string name)
        {
            string result = "";
            if (Process.IsExistSameName(name))
            {
                result = HRResource.GetResource("流程名称已经存在,请更换名称！", "009036039554");
            }
            if (Process.IsExistSameCode(code))
            {
                result = HRResource.GetResource("流程编码已经存在,请更换编码！", "009036039555");
            }
            return result;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// `InitializeComponent` hooks `Page_Load` before `base.OnInit` runs, so the handler is
        /// attached before the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        #region Web 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
