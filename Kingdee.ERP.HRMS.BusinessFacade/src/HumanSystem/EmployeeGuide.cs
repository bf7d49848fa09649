using System;
using System.Collections;
using System.Data;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
	/// <summary>
	/// EmployeeGuide 的摘要说明。
	/// </summary>
	public class EmployeeGuide
	{
		/// <summary>
		/// Static wrapper over EmployeeGuideDB; every call goes straight to the data layer with no
		/// checks of its own.
		/// </summary>
		public EmployeeGuide(){}

		
		/// <summary>
		/// 创建一条记录
		/// </summary>
		/// <param name="compid"></param>
		/// <param name="title"></param>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static System.Guid Create(System.Guid compid,string title,string filename)
		{
			// Returns the id of the new record. Callers check IsTitleExist first if titles must be
			// unique per company.
			return EmployeeGuideDB.Create(compid,title,filename);
		}
		/// <summary>
		/// 获得一个列表
		/// </summary>
		/// <returns></returns>
		public static  DataTable GetList()
		{
			return EmployeeGuideDB.GetList();
		}
		/// <summary>
		/// 获得一个包含指定的 hrcompanyid 的列表
		/// </summary>
		/// <param name="al"></param>
		/// <returns></returns>
		public static DataTable GetList(ArrayList al)
		{
			// The list holds the hrcompanyid values to filter by.
			return EmployeeGuideDB.GetList(al);
		}
		/// <summary>
		/// 删除一条记录
		/// </summary>
		/// <param name="id"></param>
		public static void Drop(System.Guid id)
		{
			EmployeeGuideDB.Drop(id);
		}
		/// <summary>
		/// 判断当前标题是否已存在
		/// </summary>
		/// <param name="compid"></param>
		/// <param name="title"></param>
		/// <returns></returns>
		public static bool IsTitleExist(System.Guid compid,string title)
		{
			// Checks title uniqueness only within the given company.
			return EmployeeGuideDB.IsTitleExist(compid,title);
		}
		/// <summary>
		/// 获得单条记录
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static DataRow GetInfo(System.Guid id)
		{
			return EmployeeGuideDB.GetInfo(id);
		}
	}
}
