/*
 * Page showing system data as a tree to pick from. Each load fills the tree from an XML document
 * built for the current culture and expands it four levels deep, and the OK and Cancel buttons get
 * localized captions at init.
 */
using System;
using System.Xml.Serialization;
using System.Web;
using Kingdee.ERP.Web.UI.WebControls;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.KDHRWebControls;
using Kingdee.ERP.HRMS.Base.Workflow;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Base.Web.UI;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// SysDataTree 的摘要说明。
	/// </summary>
	public class SysDataTree : Kingdee.HR.Base.KDBasePage
    {
		protected Kingdee.ERP.Web.UI.WebControls.KDTreeView trvVarible;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnOk;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton btnCancel;

        #region  Windows 窗体设计器生成的代码

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.PrepareResources(typeof(SysDataTree), true);
			// Rebuilt on every request, postbacks included, so the tree always follows the culture
			// of the current request.
			this.trvVarible.DataXML = SystemDataRefManager.Instance.GetSysDataXml(this.CultureName);

            this.trvVarible.ExpandLevel = 4;
		}


		
		/// <summary>
		/// 引发 OnInit 事件
		/// </summary>
		/// <param name="e">包含事件数据的 EventArgs</param>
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
			this.btnOk.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource(@"确定", @"009001024343");
			this.btnCancel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource(@"取消", @"009001024344");

		}
		#endregion
	}
}
