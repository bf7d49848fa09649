/*
 * Holds one chart's settings as a serializable set of read-write properties with no behaviour of
 * its own. Values come either from the full constructor or are set one property at a time.
 */
using System;
namespace Kingdee.ERP.HRMS.BusinessFacade.FlowChart
{
	/// <summary>
	/// ModuleChart 的摘要说明。
	/// </summary>
	[Serializable]
	public class ModuleChartInfo
	{
		/// <summary>
		/// Leaves every field at its default: Guids are Guid.Empty, strings are null, numbers are 0
		/// and CreateTime is DateTime.MinValue, so callers must set the properties they need.
		/// </summary>
		public ModuleChartInfo()
		{
		}
		#region  构造函数
					
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">序号</param>
		/// <param name="chartID">图表ID</param>
		/// <param name="menuId">图表在树图中的ID，菜单ID,T_BAS_NEWMENU的ID</param>
		/// <param name="name">图表名称</param>
		/// <param name="content">图表样式</param>
		/// <param name="moduleCategory">模块类型：1.全局模块 2. 树图模块</param>
        /// <param name="chartType">图表生成器类型，预留字段</param>
		/// <param name="status">图表应用状态</param>
		/// <param name="description">图表备注</param>
		/// <param name="creatorId">图表创建者ID</param>
		/// <param name="createTime">图表创建时间</param>
		/// <param name="userId">图表所属用户ID</param>
		public ModuleChartInfo(int id,Guid chartID, Guid menuId, string name,string content,int moduleCategory, int status, int chartType,string description, Guid creatorId, DateTime createTime,int userId)
		{
			// In the signature, status comes before chartType. Both are int, so passing them in
			// the other order still compiles and silently stores each value in the other's field.
			this._id = id;
			this._chartID = chartID;
			this._menuId = menuId;
			this._name = name;
			this._content = content;
			this._moduleCategory = moduleCategory;
			this._status = status;
			this._chartType=chartType;
            this._description=description;
            this._creatorId= creatorId;
            this._createTime = createTime;
			this._userId = userId;

		}
		#endregion

		#region  变量声明
		/// <summary>
		/// Backing fields for the properties below; each property reads and writes its field
		/// directly, with no checks.
		/// </summary>
		private 	int 		_id;
		private 	Guid 		_chartID;
		private 	Guid 		_menuId;
		private 	string 		_name;
		private 	string 		_content;
		private     int 		_moduleCategory;
		private 	int 		_status;
		private 	int 		_chartType;
		private 	string 		_description;
		private 	Guid 		_creatorId;
		private 	DateTime 	_createTime;
		private 	int 		_userId;
		#endregion

		#region  属性
		/// <summary>
		/// 序号
		/// </summary> 
		public  int   ID
		{
			get { return _id; }
			set { _id=value; }
		}
		/// <summary>
		/// 图表ID
		/// </summary> 
		public  Guid   ChartID
		{
			get { return _chartID; }
			set { _chartID=value; }
		}

		/// <summary>
		/// 菜单项的ID号
		/// </summary> 
		public  Guid   MenuID
		{
			get { return _menuId; }
			set { _menuId=value; }
		}
		/// <summary>
		/// 图表名称
		/// </summary> 
		public  string   Name
		{
			get { return _name; }
			set { _name=value; }
		}
		/// <summary>
		/// 图表样式
		/// </summary> 
		public  string   Content
		{
			get { return _content; }
			set { _content=value; }
		}
		/// <summary>
		/// 模块类型：1.全局模块 2. 树图模块
		/// </summary> 
		public  int   ModuleCategory
		{
			// The value is stored as given; nothing here limits it to the two documented
			// categories.
			get { return _moduleCategory; }
			set { _moduleCategory=value; }
		}
		/// <summary>
		/// 图表应用状态
		/// </summary> 
		public  int   Status
		{
			get { return _status; }
			set { _status=value; }
		}
						
		/// <summary>
		/// 图表生成器类型，预留字段
		/// </summary> 
		public  int   ChartType
		{
			get { return _chartType; }
			set { _chartType=value; }
		}
		/// <summary>
		/// 图表备注
		/// </summary> 
		public  string   Description
		{
			get { return _description; }
			set { _description=value; }
		}
		/// <summary>
		/// 图表创建者ID
		/// </summary> 
		public  Guid   CreatorId
		{
			get { return _creatorId; }
			set { _creatorId=value; }
		}
		/// <summary>
		/// 图表创建时间
		/// </summary> 
		public  DateTime   CreateTime
		{
			// Kept exactly as passed in; nothing here fills in the current time.
			get { return _createTime; }
			set { _createTime=value; }
		}
		/// <summary>
		/// 图表所属用户ID
		/// </summary> 
		public  int   UserId
		{
			get { return _userId; }
			set { _userId=value; }
		}
		#endregion

	}
}
