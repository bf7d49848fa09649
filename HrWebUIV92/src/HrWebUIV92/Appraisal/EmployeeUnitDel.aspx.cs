/*
 * Confirms and applies a delete, disable or enable action to business-type objects, which are
 * employees or organisational units. On first load the DeleteItemsID parameter, shaped
 * "ids|objectType|actionType|busiTypeId", is split into ViewState entries, and the names of the
 * IDs are shown. imgBtnSure_Click reads those entries back and handles each comma-separated ID.
 * When deleting, it first asks BusiTypeObject.IsReference whether the ID is in use. Unreferenced
 * IDs are processed; referenced ones are gathered into one alert before the window closes.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Kingdee.ERP.HRMS.BusinessFacade.Appraisal;

namespace HrWebUIV92.Appraisal
{
	public class BusiEmployeeDrop : Kingdee.HR.Base.KDBasePage
	{
		
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgHightLevel;
		protected Kingdee.ERP.Web.UI.WebControls.KDErpButton imgBtnSure;
		protected System.Web.UI.WebControls.Literal ltDeleteItemInfo;
		protected System.Web.UI.WebControls.Literal ltscript;

		protected BusiType _busiType;

		/// <summary>
		/// Kept in ViewState as a Guid and read back by parsing its string form, so a read needs an
		/// earlier set.
		/// </summary>
		protected Guid BusiTypeID
		{
			get
			{
				return new Guid(this.ViewState["BusiTypeID"].ToString());
			}
			set
			{
				this.ViewState["BusiTypeID"] = value;
			}
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
            //退数据字典: HR
            PrepareResources(typeof(BusiEmployeeDrop));

			if(!IsPostBack)
			{
				try
				{
					// Example: "e1,e2|2|1|g" gives idString "e1,e2", objectType "2" (units),
					// actionType "1" (delete) and busiTypeId "g". A missing parameter or fewer
					// than four parts throws and lands in the catch.
					string id = Request.Params["DeleteItemsID"].ToString();
					
					string[] deleteId=id.Split('|');
					//员工指标ID(多个)
					string idString=deleteId[0].Trim();
					//员工or组织单元
					string objectType=deleteId[1].Trim();
					//删除、禁用、启用
					string actionType=deleteId[2].Trim();
					//业务事件ID
					string busiTypeId=deleteId[3].Trim();

					//表明是组织单元啦
					if(objectType=="2")
					{
						// Only "2" means organisational units; any other value is treated as
						// employees ("1").
						this.ViewState["objTypeId"]="2";
					}
					else
					{
						this.ViewState["objTypeId"]="1";
					}
					this.ViewState["deleteIds"]=idString;
					this.ViewState["delFlag"]=actionType;

					if(busiTypeId!="")
					{
						BusiTypeID = new Guid(busiTypeId);
					}

				}
				catch
				{
					// After a parse failure, deleteIds is empty and the name lookup below is
					// skipped.
					this.ViewState["objTypeId"]="1";
					this.ViewState["deleteIds"]="";
				}

				if(this.ViewState["deleteIds"].ToString()=="")
					return;
				// The whole comma list is resolved in one call, with the object type passed as an
				// int.
				ltDeleteItemInfo.Text=
                       Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject.getNameByIds(this.ViewState["deleteIds"].ToString(),
					System.Convert.ToInt32(this.ViewState["objTypeId"].ToString()));
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///设计器支持所需的方法 - 不要使用代码编辑器
		///修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.imgBtnSure.Click += new System.EventHandler(this.imgBtnSure_Click);
			this.imgHightLevel.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("高级>>", "009036040625");
			this.imgBtnSure.Text = Kingdee.ERP.HRMS.Common.HRResource.GetResource("确定", "009036039732");
		}
		#endregion

		private void imgBtnSure_Click(object sender, System.EventArgs e)
		{
			string actionType=this.ViewState["delFlag"].ToString();//删除:1、禁用:2、启用:3
			string itemsString=this.ViewState["deleteIds"].ToString();
			// Split on ',' matches the id list format of the first part of DeleteItemsID.
			string[] delItemsId=itemsString.Split(',');
			string msgOfReference="";
			string IDs="";
			if(actionType=="1")          //删除
			{
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目删除失败！", "009036041725");
			}
			else if(actionType=="2")  //禁用
			{
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目禁用失败！", "009036041726");
			}
			else //启用
			{
				Kingdee.ERP.HRMS.Common.HRResource.GetResource("项目启用失败！", "009036041729");
			}
			// IDs is recomputed only when deleting. For disable or enable it stays "", so every ID
			// is processed.
			for(int i=0;i<delItemsId.Length;i++)
			{
				if(this.ViewState["delFlag"].ToString()=="1")
				{
					// A non-empty result marks the ID as referenced and keeps it from being
					// changed.
					IDs = Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject.IsReference(delItemsId[i], BusiTypeID);
				}
				if(IDs=="")
				{
					Kingdee.ERP.HRMS.BusinessFacade.Appraisal.BusiTypeObject.DelBusiTypeObjectByIds(delItemsId[i],actionType,BusiTypeID);
				}
				else
				{
					msgOfReference=msgOfReference+IDs+",";
				}
			}
			if(msgOfReference!="")
			{
				// Drops the trailing comma left by the loop, so "A,B," becomes "A,B".
				msgOfReference=msgOfReference.Substring(0,msgOfReference.Length-1);
				string msg="[ "+msgOfReference+" ] "+Kingdee.ERP.HRMS.Common.HRResource.GetResource("已经被引用，不能修改", "009036041730");
				// The message continues with the data kind that holds the references, depending on
				// the object type.
				if(this.ViewState["objTypeId"].ToString()=="2")
				{
					msg= msg+Kingdee.ERP.HRMS.Common.HRResource.GetResource("组织单元业务完成数据", "009036041732");
				}
				else
				{
					msg=msg+Kingdee.ERP.HRMS.Common.HRResource.GetResource("个人业务完成数据", "009036041731");
				}
				msg=msg+Kingdee.ERP.HRMS.Common.HRResource.GetResource("引用，不能删除！", "009036041733");
				// JavaScriptStringEncode keeps quotes in the names from breaking the alert string
				// literal.
				ltscript.Text="alert('"+HttpUtility.JavaScriptStringEncode(msg)+"');m_dictReturn =true; window.close();";
				return;
			}
			ltscript.Text="m_dictReturn =true; window.close();";
		
		
		}
	}

}
