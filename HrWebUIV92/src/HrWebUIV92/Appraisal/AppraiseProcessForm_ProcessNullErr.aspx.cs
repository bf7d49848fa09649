/*
 * Error page shown for the appraisal process form; it only prepares the page resources and sets
 * the banner to the localized error-information title, reading and changing no data.
 */
namespace HrWebUIV92.Appraisal
{
	/// <summary>
	/// AppraiseProcessForm_ProcessNullErr 的摘要说明。
	/// </summary>
	public class AppraiseProcessForm_ProcessNullErr : Kingdee.HR.Base.KDBasePage
	{
		protected HRMSUIV92.UserControls.framebase MyBanner1;

		/// <summary>
		/// 页面装入时触发。
		/// </summary>
		/// <param name="sender">事件源。</param>
		/// <param name="e">事件参数。</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Resources are prepared first, before the banner text is read through HRResource.
			PrepareResources(typeof(AppraiseProcessForm_ProcessNullErr));
			MyBanner1.text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("错误信息", "009036041499");
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
