/*
 * Abstract base for toolbar items, implementing IStateManager for view state and ICloneable for
 * copying. Parent is the only abstract member; every virtual property and method in this base
 * throws an Exception, so a derived item must override each member that callers will use.
 */
using System;
using System.Runtime;
using System.Web.UI;

namespace Kingdee.ERP.HRMS.WebControls
{

	/// <summary>
	/// 定义tool bar控件的抽象基类
	/// </summary>
	public abstract class ToolbarItem: System.Web.UI.IStateManager, System.ICloneable
	{
		#region	属性

		public virtual string AccessKey
		{
			get
			{
				throw new Exception("To be supplid");
			}
			set
			{
				throw new Exception("To be supplid");
			}
		}

		public virtual bool Enabled
		{
			get
			{
				throw new Exception("To be supplid");
			}
			set
			{
				throw new Exception("To be supplid");
			}
		}

		public virtual string ID
		{
			get
			{
				throw new Exception("To be supplid");
			}
			set
			{
				throw new Exception("To be supplid");
			}
		}

		/// <summary>
		/// 声明属于此控件的tool bar item
		/// </summary>
		public abstract object Parent
		{
			get;
		}

		public virtual short TabIndex
		{
			get
			{
				throw new Exception("To be supplid");
			}
			set
			{
				throw new Exception("To be supplid");
			}
		}

		public virtual string  ToolTip
		{
			get
			{
				throw new Exception("To be supplid");
			}
			set
			{
				throw new Exception("To be supplid");
			}
		}

		/// <summary>
		/// Protected and non-virtual, so derived classes cannot replace it and reading it always
		/// throws.
		/// </summary>
		protected System.Web.UI.StateBag  ViewState
		{
			get
			{
				throw new Exception("To be supplid");
			}
		}

		#endregion

		#region	方法

		protected virtual void  AddAttributesToRender(System.Web.UI.HtmlTextWriter  oWriter)
		{
			throw new Exception("To be supplid");
		}

		/// <summary>
		/// Implements ICloneable; reached through that interface, it throws unless a derived type
		/// overrides it.
		/// </summary>
		public virtual object Clone()
		{
			throw new Exception("To be supplid");
		}

		public virtual bool  IsTrackingViewState
		{
			get
			{
				throw new Exception("To be supplid");
			}
		}

		/// <summary>
		/// These three implement IStateManager; any caller that restores, saves or starts tracking
		/// state through the interface gets the base exception unless they are overridden.
		/// </summary>
		public virtual void LoadViewState(object state)
		{
			throw new Exception("To be supplid");
		}

		public virtual object  SaveViewState()
		{
			throw new Exception("To be supplid");
		}

		public virtual void TrackViewState()
		{
			throw new Exception("To be supplid");
		}

		public virtual void WriteAttributes(System.Web.UI.HtmlTextWriter oWriter)
		{
			throw new Exception("To be supplid");
		}

		#endregion
	}
}
