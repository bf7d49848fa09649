/*
 * Keeps a string value across postbacks in a hidden form field named after the control's ClientID
 * plus "_value". On postback, OnInit copies the posted field into an in-memory hidden input, Value
 * reads and writes it, and OnPreRender writes it back to the page.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using Kingdee.Web.UI.WebControls;


using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Kingdee.Web.UI.WebControls
{
    /// <summary>
    /// 有结构名的表格，（考勤报表专用话表格，用于子表脚本修改）
    /// </summary>
    public class NamedTable : System.Web.UI.Control
    {
        /// <summary>
        /// Serves only as a value holder; it is never added to Controls, so it renders nothing
        /// itself.
        /// </summary>
        System.Web.UI.HtmlControls.HtmlInputHidden _hidden;
        public NamedTable()
        {
            _hidden = new HtmlInputHidden();
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                // Reading the field here in OnInit means Value already holds the posted value by
                // Load.
                _hidden.Value = Page.Request.Params[this.ClientID + "_value"];
            } 
        }


        public string Value
        {
            get { return _hidden.Value; }
            set { _hidden.Value = value; }
        }


        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registering the field here, after event handling, sends the latest Value. The field
            // name must match the one read in OnInit.
            Page.RegisterHiddenField(this.ClientID + "_value", _hidden.Value);
        }


        protected override void Render(HtmlTextWriter output)
        {

            // The control writes no markup of its own.
            this.Page.GetPostBackClientEvent(this, "aaaaaaaaaaaaaaa");
        }
    }
}
