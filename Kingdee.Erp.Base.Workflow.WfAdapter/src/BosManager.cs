/*
 * Holds the BOSAdapter chosen for an invoke type. Each constructor settles the type (the default,
 * a given value, or one parsed from a string) and calls BOSAdapter.GetAdapter once; Adapter
 * returns that same instance.
 */
using System;
using System.Web;

using Kingdee.BOS.SystemFramework;

using Kingdee.Erp.Base.Workflow.Common;

namespace Kingdee.Erp.Base.Workflow.WfAdapter
{
	/// <summary>
	/// BOS管理器，负责按调用方式获取BOS适配器
	/// </summary>
	public class BOSManager
	{
		#region Field

		private BOSAdapter _bosAdapter;

		#endregion

		#region Constructor

		/// <summary>
		/// 构造函数
		/// </summary>
		public BOSManager()
		{
			_bosAdapter = BOSAdapter.GetAdapter(default(InvokeType));
		}

		public BOSManager(InvokeType invokeType)
		{
			_bosAdapter = BOSAdapter.GetAdapter(invokeType);
		}

		public BOSManager(string invokeType)
		{
			InvokeType type;

			try
			{
				// Enum.Parse is case-sensitive and also accepts numeric strings; a null, empty or
				// unknown name throws and falls back to the default value.
				type = (InvokeType)Enum.Parse(typeof(InvokeType), invokeType);
			}
			catch
			{
				type = default(InvokeType);
			}
			
			_bosAdapter = BOSAdapter.GetAdapter(type);
		}
		#endregion


		public BOSAdapter Adapter
		{
			get {
					return _bosAdapter;
				}
		}


	}
}
