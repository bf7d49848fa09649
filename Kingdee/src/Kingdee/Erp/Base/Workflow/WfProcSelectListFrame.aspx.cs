/*
 * Frame page for a sub-workflow selection list: each load sets a localized title and reads the
 * ProcessModelType request value through ProcessModelTypeControl.Convert into a protected field.
 */
using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.HR.Base;

namespace Kingdee.Erp.Base.Workflow
{
	/// <summary>
	/// WfProcSelectListFrame 的摘要说明。
	/// </summary>
	public class WfProcSelectListFrame : Kingdee.HR.Base.KDBasePage
    {
        #region  Windows 窗体设计器生成的代码

		/// <summary>
		/// Protected so the .aspx markup, which derives from this class, can read it; it is
		/// refilled on every load.
		/// </summary>
		protected string sTitle="";

		protected string ProcessModelType;

		/// <summary>
		/// 加载页面
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 加载页面控件资源
			this.PrepareResources(typeof(WfProcSelectListFrame), true);	
			// 页面标题
			this.sTitle=HRResource.GetResource("子工作流选择列表","009001025160");

			// 获取从URL传递过来的参数并保存至全局变量
			this.GetTransferParameter();
		}

		/// <summary>
		/// 从URL获取参数
		/// </summary>
		private void GetTransferParameter()
		{
			// 获取流程类型
			this.ProcessModelType = ProcessModelTypeControl.Convert(Request["ProcessModelType"]);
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
		}
		#endregion
	}
}
