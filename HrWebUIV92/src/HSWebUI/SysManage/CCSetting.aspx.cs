/*
 * Lets an administrator view and change the HRControlCenter system parameters: whether the current
 * account set is flagged as the control centre for group data queries, the control-centre site
 * address, and the chosen account number and name. On first load the four stored values are read
 * into the visible controls and also copied into hidden fields. Those hidden copies travel with
 * every postback, and lbSave_Click compares against them to detect that nothing changed.
 * imgBtnSure_Click builds a SOAP proxy at run time from the entered address's WSDL through
 * InvokeWebservice and refills the account list from the remote service. User feedback is
 * JavaScript written into ltscript, which Page_Load clears on every request so a message is shown
 * only once.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.WebControls;

namespace HSWebUI.SysManage
{
    /// <summary>
    /// 控制中心账套设置页面
    /// </summary>
    public partial  class  CCSetting : Kingdee.HR.Base.KDBasePage
    {
        /// <summary>
        /// Base address of the control-centre site; imgBtnSure_Click appends the service path
        /// "/WebServices/ControlCenterService.asmx" to it, so only the site root belongs here.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtCCAddress;
        /// <summary>
        /// Account list whose item text is the account name and item value the account number;
        /// lbSave_Click stores both from the selected item.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList dropDownKnot;
        protected System.Web.UI.WebControls.CheckBox ckCtrlCenter;
        protected System.Web.UI.WebControls.LinkButton lbSelect;
        protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
        protected System.Web.UI.WebControls.LinkButton lbSave;

        /// <summary>
        /// The four hidden fields hold the values loaded on first request (type "0" or "1",
        /// address, name, number) and are only written there, so they keep the baseline for the
        /// unchanged-data check in lbSave_Click.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAcctType;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAcctAddr;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAcctName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdAcctNumber;
        /// <summary>
        /// Receives JavaScript statements such as alert(...) for the rendered page.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltscript;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Parameters are loaded only once; on postbacks the controls keep their posted state,
            // which the save and change checks rely on.
            if(!IsPostBack)
            {
                int logID = SystemManager.K3Log.LogStart(this);
                ckCtrlCenter.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("标识当前账套为集团数据查询的控制中心", "009019027813");
                // Defaults first; each is overwritten by the stored parameter read below.
                hdAcctNumber.Value = "";
                hdAcctName.Value = "";
                hdAcctType.Value = "0";
                hdAcctAddr.Value = "";

                // Every GetSystemParamValue result is read at Rows[0], so each parameter needs at
                // least one row; FValue holds the stored string. Only an exact "1" after trimming
                // counts as checked, and any other value, including empty, maps to type "0".
                DataTable dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("HRControlCenter","AccountType");
                DataRow drow = dt.Rows[0];
                if(drow["FValue"].ToString().Trim() == "1")
                {
                    ckCtrlCenter.Checked = true;
                    hdAcctType.Value ="1";
                }
                else
                {
                    ckCtrlCenter.Checked = false;
                    hdAcctType.Value = "0";
                }

                dt = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("HRControlCenter","WebSiteAddress");
                drow = dt.Rows[0];
                txtCCAddress.Text = drow["FValue"].ToString().Trim();
                hdAcctAddr.Value = drow["FValue"].ToString().Trim();

                DataTable dtNumber = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("HRControlCenter","AccountNumber");
                DataTable dtName = Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.GetSystemParamValue("HRControlCenter","AccountName");
                DataRow  drowNumber = dtNumber.Rows[0];
                DataRow  drowName= dtName.Rows[0];
                hdAcctNumber.Value = drowNumber["FValue"].ToString().Trim();
                hdAcctName.Value = drowName["FValue"].ToString().Trim();

                // The list is bound to the AccountName table with no DataValueField, so each
                // item's value first equals its text. The next statement then replaces the
                // selected (first) item's value with the stored account number, giving the same
                // name/number pairing that imgBtnSure_Click produces from NAME and ID.
                dropDownKnot.DataTextField = "FValue";
                dropDownKnot.DataSource = dtName;
                dropDownKnot.DataBind();

                dropDownKnot.SelectedItem.Value =drowNumber["FValue"].ToString().Trim();
                SystemManager.K3Log.LogEnd(logID);

            }
            // Cleared on every request, postbacks included, so a script set by an earlier event
            // handler doesn't run again.
            ltscript.Text = "";

        }

        /// <summary>
        /// 获取账套号
        /// </summary>
        private void imgBtnSure_Click(object sender, System.EventArgs e)
        {

            string webSiteAdd = txtCCAddress.Text.Trim();
            try
            {
                // Calls GetCenterAccountForUnitUser with no arguments on a proxy generated in
                // namespace HrWebService. The result is cast to DataSet, and its first table must
                // carry NAME and ID columns for the binding below.
                object com = InvokeWebservice(webSiteAdd + "/WebServices/ControlCenterService.asmx", "HrWebService", "ControlCenterService", "GetCenterAccountForUnitUser", null);
                DataSet ds = (DataSet)com;
                // An empty remote list also empties the dropdown, so a later save stores an empty
                // name and number rather than an account taken from a previous address.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    this.dropDownKnot.Items.Clear();
                    ltscript.Text = "alert('" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetJSResource("该链接地址上检测不到任何账套，请确认您所输入的链接地址是否正确。","009019027816")  +
                        "');";
                    return;
                }
                dropDownKnot.Items.Clear();
                dropDownKnot.DataTextField = "NAME";
                dropDownKnot.DataValueField = "ID";
                dropDownKnot.DataSource = ds.Tables[0];
                dropDownKnot.DataBind();
            }
            catch
            {
                // Any failure ends here: an unreachable address, unreadable WSDL, a compile error,
                // a remote exception or a failed cast. Each one empties the list and shows the
                // same alert, and the exception detail is dropped.
                this.dropDownKnot.Items.Clear();
                ltscript.Text = "alert('" +
                    Kingdee.ERP.HRMS.Common.HRResource.GetJSResource("该链接地址上检测账套失败！", "009019027817") +
                    "');";
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private void lbSave_Click(object sender, System.EventArgs e)
        {
            int logID = SystemManager.K3Log.LogStart(this);
            try
            {
                string sSite = txtCCAddress.Text.ToString().Trim();
                string sAcctName = "";
                string sAcctNumber = "";
                // SelectedItem is null when the list is empty, for example after a failed check;
                // name and number then stay as empty strings.
                if (dropDownKnot.SelectedItem != null)
                {
                    sAcctName = dropDownKnot.SelectedItem.Text.ToString().Trim();
                    sAcctNumber = dropDownKnot.SelectedItem.Value.ToString().Trim();
                }
                string sAcctType = "0";

                if (ckCtrlCenter.Checked)
                    sAcctType = "1";
                else
                    sAcctType = "0";

                // The save is skipped only when all four values equal the first-load copies. For
                // example, ticking the box alone turns sAcctType from "0" into "1", which differs
                // from hdAcctType "0", so the save proceeds.
                if (sSite == hdAcctAddr.Value 
                    && sAcctName == hdAcctName.Value 
                    && sAcctNumber == hdAcctNumber.Value 
                    && sAcctType == hdAcctType.Value)
                {
                    ltscript.Text = "alert('" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("没有任何数据变化，不需要保存！", "009019027819") +
                        "');";
                    return;
                }

                // The parameters are written in this order. Any exception jumps to the catch,
                // which closes the log entry and shows the failure alert.
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRControlCenter", "AccountType", sAcctType);
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRControlCenter", "WebSiteAddress", sSite);
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRControlCenter", "AccountNumber", sAcctNumber);
                Kingdee.ERP.HRMS.BusinessFacade.BaseSystem.BaseInfo.SaveSystemParamSetting("HRControlCenter", "AccountName", sAcctName);

                // After the alert the parent window is reloaded, so the stored values are read
                // back through a fresh first load.
                ltscript.Text = "alert('" +
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存成功！", "009019027814") +
                    "');parent.location.reload();";

                SystemManager.K3Log.LogEnd(logID);
            }
            catch
            {
                SystemManager.K3Log.LogEnd(logID);
                ltscript.Text = "alert('" +
                    Kingdee.ERP.HRMS.Common.HRResource.GetResource("保存失败！", "009019027815") +
                    "');";
            }
        }


        #region 调用WebService
        /// <summary>
        /// Calls a web method without a prebuilt proxy. It downloads the service description from
        /// url + "?WSDL", imports it into a CodeDOM namespace named namespace1, and compiles that
        /// in memory against the System, XML, Web.Services and Data assemblies. It then creates
        /// classname by reflection and invokes methodname with args, where null args means a
        /// parameterless call. A new assembly is compiled on every call.
        /// </summary>
        internal static object InvokeWebservice(string url, string namespace1, string classname, string methodname, object[] args)
        {
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                System.IO.Stream stream =wc.OpenRead(url+ "?WSDL");
                System.Web.Services.Description.ServiceDescription sd = System.Web.Services.Description.ServiceDescription.Read(stream);
                System.Web.Services.Description.ServiceDescriptionImporter sdi = new System.Web.Services.Description.ServiceDescriptionImporter();
                sdi.AddServiceDescription(sd, "", "");
                System.CodeDom.CodeNamespace cn = new System.CodeDom.CodeNamespace(namespace1);
                System.CodeDom.CodeCompileUnit ccu = new System.CodeDom.CodeCompileUnit();
                ccu.Namespaces.Add(cn);
                sdi.Import(cn, ccu);
                Microsoft.CSharp.CSharpCodeProvider csc = new Microsoft.CSharp.CSharpCodeProvider();
                System.CodeDom.Compiler.ICodeCompiler icc = csc.CreateCompiler();
                System.CodeDom.Compiler.CompilerParameters cplist = new System.CodeDom.Compiler.CompilerParameters();
                cplist.GenerateExecutable = false;
                cplist.GenerateInMemory = true;
                cplist.ReferencedAssemblies.Add("System.dll");
                cplist.ReferencedAssemblies.Add("System.XML.dll");
                cplist.ReferencedAssemblies.Add("System.Web.Services.dll");
                cplist.ReferencedAssemblies.Add("System.Data.dll");
                System.CodeDom.Compiler.CompilerResults cr = icc.CompileAssemblyFromDom(cplist, ccu);
                // All compiler errors are joined, one per line, into a single exception message.
                if (cr.Errors.HasErrors)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    foreach (System.CodeDom.Compiler.CompilerError ce in cr.Errors)
                    {
                        sb.Append(ce.ToString());
                        sb.Append(System.Environment.NewLine);
                    }
                    throw new Exception(sb.ToString());
                }
                System.Reflection.Assembly assembly = cr.CompiledAssembly;
                // The type lookup ignores case and throws when the class isn't in the generated
                // code.
                Type t = assembly.GetType(namespace1 + "." + classname, true, true);
                object instance = Activator.CreateInstance(t);
                System.Reflection.MethodInfo mi = t.GetMethod(methodname);
                return mi.Invoke(instance, args);
            }
            catch(Exception e)
            {
                // MethodInfo.Invoke wraps a failure inside the remote call in a
                // TargetInvocationException. Rethrowing with the inner message and stack trace
                // surfaces that underlying error instead of the reflection wrapper.
                throw new Exception(e.InnerException.Message,new Exception(e.InnerException.StackTrace));
            }
        }



        #endregion 调用WebService

        /// <summary>
        /// InitializeComponent attaches the Load, click and CheckedChanged handlers and sets the
        /// localised caption of the check button, all before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);
            this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click); 
            this.lbSave.Click += new System.EventHandler(this.lbSave_Click);
            this.ckCtrlCenter.CheckedChanged += new System.EventHandler(this.ckCtrlCenter_CheckedChanged);
            imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("检测账套", "009019027818");
		}

        #region / 控制中心是否被用
        /// <summary>
        /// Runs on a postback where the checkbox state changed. ASP.NET raises change events before
        /// click events on the same postback, so when a save triggers it, any reset happens before
        /// lbSave_Click reads the box. Only when the stored type is "1" and
        /// CCWebSite.IsExistWebSite reports existing query sites is the box forced back to checked,
        /// with an alert asking the user to clear the sites first. Ticking the box from "0" is
        /// never blocked.
        /// </summary>
        private void ckCtrlCenter_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.hdAcctType.Value == "1")
            {
                if (Kingdee.ERP.HRMS.BusinessFacade.UserSystem.CCWebSite.IsExistWebSite())
                {
                    ckCtrlCenter.Checked = true;
                    ltscript.Text = "alert('" +
                        Kingdee.ERP.HRMS.Common.HRResource.GetResource("当前账套被标识为集团数据查询的控制中心后，已在控制中心上建立了查询站点。请首先在‘查询站点维护’中清除所有的站点数据，再进行该项操作。", "009019027821") +
                        "');";
                }
            }
        }

        #endregion / 控制中心是否被用

    }
}
