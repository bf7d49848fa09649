/*
 * An image button that, before rendering, adds a confirmation and progress script to its page and
 * swaps its image as the mouse moves over it, presses it and leaves it. Every property is stored
 * in ViewState, and the constructor gives each one a default value. OnPreRender registers one
 * startup script per page under a fixed key, built from this button's texts and flags. It also
 * derives the hover and pressed image URLs from ImageUrl when they are not set, and writes the
 * mouse attributes that switch the image source.
 */
using System;
using System.Web.UI.WebControls;
using System.Drawing;
using System.ComponentModel;
using System.Web.UI;

namespace Kingdee.ERP.Web.UI.WebControls
{
	/// <summary>
	/// 重载ImageButton控件使之具有确认窗口功能
	/// </summary>
	[ToolboxBitmap(typeof(ImageButton)),
	ToolboxData("<{0}:KDImageButton runat=server></{0}:KDImageButton>")]
	public class KDImageButton : ImageButton
	{
		/// <summary>
		/// Key for the startup script, so the script is emitted once per page however many of these
		/// buttons the page holds.
		/// </summary>
		private const string c_StrScriptPutKey = "KDButtonOnLoadKey";
		/// <summary>
		/// Client function called from onclick; because the handler returns its result, a false
		/// result cancels the postback.
		/// </summary>
		private const string c_StrScriptFuncName = "__doConfirm";

		/// <summary>
		/// 构造函数
		/// </summary>
		public KDImageButton()
		{
			ComfirmText        = "您确认要进行此操作吗？";
			ProgressText       = "操作正在进行中，请稍候……";
			ValidateFailedText = "您的输入有误，请检查！";
			// The bool getters cast the ViewState entry directly, and a missing entry would fail
			// that cast, so these defaults must be set before any read.
			EnableConfirm      = true;
			EnableProgress     = true;
            EnableClientValidate = true;
			AutoDisable        = true;			
			ImageUrl = "../images/btn_sure_1.gif";
		}

		/// <summary>
		/// 按钮确认文字(属性)
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue("您确认要进行此操作吗？"),
		Description("按钮确认事件提示文字")]
		public string ComfirmText
		{
			// Returns null when nothing has been stored under this key.
			get{ return (string) ViewState["ComfirmText"]; }
			set{ ViewState["ComfirmText"] = value; }
		}

		/// <summary>
		/// 按钮等待页面文字(属性)
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue("操作正在进行中，请稍候……"),
		Description("按钮提交等待页面提示文字")]
		public string ProgressText
		{
			get{ return (string) ViewState["ProgressText"]; }
			set{ ViewState["ProgressText"] = value; }
		}

		/// <summary>
		/// 数据校验错误文字(属性)
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue("您的输入有误，请检查！"),
		Description("按钮提交客户端验证不通过提示文字")]
		public string ValidateFailedText
		{
			get{ return (string) ViewState["ValidateFailedText"]; }
			set{ ViewState["ValidateFailedText"] = value; }
		}

		/// <summary>
		/// MouseOver状态下的图片
		/// </summary>
		[Bindable(true), 
		Category("Appearance"), 
		DefaultValue(""),
		Description("鼠标移上按钮显示的图片的Url")]
		public string OnMouseOverImageUrl
		{
			get{ return (string) ViewState["OnMouseOverImageUrl"]; }
			set{ ViewState["OnMouseOverImageUrl"] = value;}
		}

		/// <summary>
		/// Mouse按下时候的图片
		/// </summary>
		[
		Bindable(true), 
		Category("Appearance"), 
		DefaultValue(""),
		Description("按钮被按下时显示的图片的Url")
		]
		public string OnMouseDownImageUrl
		{
			get{ return (string) ViewState["OnMouseDownImageUrl"]; }
			set{ ViewState["OnMouseDownImageUrl"] = value;}
		}

		/// <summary>
		/// 是否显示确认窗口(属性)
		/// </summary>
		[
		Bindable(true), 
		Category("Behavior"), 
		DefaultValue("true"),
		Description("是否显示按钮确认窗口")
		]
		public bool EnableConfirm
		{
			// Throws if the ViewState entry is missing or is not a bool.
			get{ return (bool) ViewState["EnableConfirm"]; }
			set{ ViewState["EnableConfirm"] = value; }
		}

		/// <summary>
		/// 是否自动失效按钮(属性)
		/// </summary>
		[
		Bindable(true), 
		Category("Behavior"), 
		DefaultValue("true"),
		Description("是否提交后自动失效")
		]
		public bool AutoDisable
		{
			get{ return (bool)ViewState["AutoDisable"]; }
			set{ ViewState["AutoDisable"] = value; 	}
		}

		/// <summary>
		/// 是否显示等待窗口(属性)
		/// </summary>
		[
		Bindable(true), 
		Category("Behavior"), 
		DefaultValue("true"),
		Description("是否显示等待页面")
		]
		public bool EnableProgress
		{
			get{ return (bool)ViewState["EnableProgress"]; }
			set{ ViewState["EnableProgress"] = value; 	}
		}

		/// <summary>
		/// 是否激活客户端验证(属性)
		/// </summary>
		[
		Bindable(true), 
		Category("Behavior"), 
		DefaultValue("true"),
		Description("是否提交前进行客户端验证")
		]
		public bool EnableClientValidate
		{
			get{ return (bool)ViewState["EnableClientValidate"]; }
			set{ ViewState["EnableClientValidate"] = value; 	}
		}

		/// <summary>
		/// 覆盖OnPreRender方法(插入代码块到Script中)
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			// A hidden button returns here, so it registers no script and gets no attributes.
			if(!this.Visible)
			{
				return;
			}

			// The script is built from the settings of whichever button registers it first, so the
			// texts and flags of later buttons on the same page do not change it.
			if(!this.Page.IsClientScriptBlockRegistered(c_StrScriptPutKey))
			{
				//构建需要插入的代码
				string strScriptBlock = ClientScriptFactory.Instance.MakeScriptBlock(ComfirmText, ProgressText, ValidateFailedText, EnableConfirm, AutoDisable, EnableProgress, EnableClientValidate);
				
				//插入代码到页面的启动脚本中
                this.Page.RegisterStartupScript(c_StrScriptPutKey, strScriptBlock);
				//设置需要触发Script执行的事件
				Attributes["onclick"] = "return " + c_StrScriptFuncName + "(this);";
			}

			// A derived URL is written back to ViewState, so it persists across postbacks.
			if(OnMouseOverImageUrl == null || OnMouseOverImageUrl == string.Empty)
			{
				string strTmp = ImageUrl;
				// Replaces the last five characters of ImageUrl, so "../images/btn_sure_1.gif"
				// becomes "../images/btn_sure_2.gif". ImageUrl must be at least five characters
				// long, or Substring throws.
				OnMouseOverImageUrl = strTmp.Substring(0,strTmp.Length-5) + "2.gif";
			}
	
			if(OnMouseDownImageUrl == null || OnMouseDownImageUrl == string.Empty)
			{
				string strTmp = ImageUrl;
				// Uses the same rule as the hover image, so the example URL becomes
				// "../images/btn_sure_3.gif".
				OnMouseDownImageUrl = strTmp.Substring(0,strTmp.Length-5) + "3.gif";
			}

			Attributes.Add("onmouseOver", "this.src='" + OnMouseOverImageUrl + "';");
			Attributes.Add("onmouseDown", "this.src='" + OnMouseDownImageUrl + "';");	
			// Moving the mouse off the button restores the normal image.
			Attributes.Add("onmouseOut",  "this.src='" + ImageUrl + "';");	

			base.OnPreRender(e);
		}

	}
}
