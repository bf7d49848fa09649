/*
 * Converts stored codes from the recruitment module into display text. Dates are formatted with a
 * placeholder for an unset value. Status, type and source codes are mapped to localized strings
 * through Common.HRResource.GetResource, and each call passes a default text and a resource key.
 * Every mapper returns an empty string for a code it does not list, so callers cannot tell an
 * unknown code from a blank one. The class holds no state.
 */
using System;
using System.Data.SqlClient;

namespace Kingdee.ERP.HRMS.BusinessFacade.RCSystem
{
	public class CodeConvert
	{
		public CodeConvert()
		{
		}
		//格式化日期
		public static string GetFormatDateTime(DateTime dt, int tp)
		{
			// This placeholder is returned when the date equals DateTime.MinValue, which is
			// treated as "no date".
			string value = "－－";
			// Despite its name, dtmax holds the minimum value, not the maximum.
			DateTime dtmax = DateTime.MinValue;
			if (!dtmax.Equals(dt))
			{
				// A tp of 0 gives the short date; any other value gives date and time. Both use
				// the current culture's format.
				if (tp == 0)
				{
					value = dt.ToShortDateString();
				}
				else
				{
					value = dt.ToString();
				}
			}
			return value;
		}
		/// <summary>
		/// 编制增补单确认状态名称
		/// </summary>
		public static string GetTempReuqireConfirmStatus(int status)
		{
			// Statuses outside 0–3 leave ret empty.
			string ret = "";
			switch (status)
			{
				case 0:
					ret = Common.HRResource.GetResource("未提交",@"009004027142");
					break;
				case 1:
                    ret = Common.HRResource.GetResource("审批中", @"009004027157");
					break;
				case 2:
                    ret = Common.HRResource.GetResource("已通过", @"009004027143");
					break;
				case 3:
                    ret = Common.HRResource.GetResource("未通过", @"009004027144");					 
					break;
			}
			return ret;
		}
		/// <summary>
		/// 设置增补单需求类型
		/// </summary>
		public static string GetRequirementType(int mytype)
		{
			// Types outside 0–5 return an empty string.
			string ret = "";
			switch (mytype)
			{
				case 0:
                    ret = Common.HRResource.GetResource("扩大编制", @"009004027158");
					break;
				case 1:
                    ret =Common.HRResource.GetResource("缩减编制", @"009004027159");
					break;
				case 2:
                    ret = Common.HRResource.GetResource("增加职位", @"009004027160");
					break;
				case 3:
                    ret =Common.HRResource.GetResource("减少职位", @"009004027161");
					break;
				case 4:
                    ret =Common.HRResource.GetResource("增加职员", @"009004027162");					 
					break;
				case 5:
                    ret = Common.HRResource.GetResource("减少职员", @"009004027163");
					break;
			}
			return ret; 
		}
		/// <summary>
		/// 应聘人状态
		/// </summary>
		public static string GetApplicantStatus(int status)
		{
			// Codes 0–10 are mapped; anything else, including negative values, gives "".
			string re = "";
			switch (status)
			{
				case 0:
                    re = Common.HRResource.GetResource("初始应聘", @"009004027164");
					break;
				case 1:
                    re = Common.HRResource.GetResource("部门筛选", @"009004027165");
					break;
				case 2:
                    re = Common.HRResource.GetResource("候选面试", @"009004027166");
					break;
				case 3:
                    re =Common.HRResource.GetResource("淘汰", @"009004027167");
					break;
				case 4:
                    re =Common.HRResource.GetResource("不参加面试", @"009004027168");					 
					break;
				case 5:
                    re =Common.HRResource.GetResource("未安排面试", @"009004027169");
					break;
				case 6:
                    re = Common.HRResource.GetResource("面试中", @"009004027170");
					break;
				case 7:
                    re =Common.HRResource.GetResource("面试未通过", @"009004027171");
					break;
				case 8:
                    re =Common.HRResource.GetResource("面试通过未录用", @"009004027172");
					break;
				case 9:
                    re =Common.HRResource.GetResource("已录用", @"009004027173");
					break;
				case 10:
                    re =Common.HRResource.GetResource("后备", @"009004027174");
					break;
			}
			return re;				
		}
		/// <summary>
		/// 应聘来源
		/// </summary>
		public static string GetComeFrom(InterView view)
		{
			string re = "";
			// Only SourceType 0 and 1 are mapped; a null view throws a NullReferenceException
			// before the switch.
			switch (view.SourceType)
			{
				case 0:
                    re = Common.HRResource.GetResource("外部应聘", @"009004027175");
					break;
				case 1:
                    re = Common.HRResource.GetResource("内部应聘", @"009004027139");
					break;
			}
			return re;	 
		}
		/// <summary>
		///招聘单位状态
		/// </summary>
		public static string GetRecruitUnitStatus(int status)
		{
			string re = "";
			switch (status)
			{
				// These codes start at 1, so a status of 0 returns an empty string.
				case 1:
                    re =Common.HRResource.GetResource("未发布", @"009004027147");
					break;
				case 2:
                    re = Common.HRResource.GetResource("已发布", @"009004025520");
					break;
				case 3:
                    re = Common.HRResource.GetResource("已关闭", @"009004027127");
					break;
			}
			return re;		
		}
		/// <summary>
		///招聘对象
		/// </summary>
		public static string GetRecruitTarget(string id)
		{
			// Upper-casing lets lowercase GUID text match; it must be in the plain hyphenated form
			// without braces, and a null id throws.
			switch (id.ToUpper())
			{
				case "CF9837A0-3658-4F15-9C6D-A7E90DCEF79E":
                    return Common.HRResource.GetResource("校园招聘", @"009004027176");
				case "A8BDD85A-2852-4388-84E6-B8E90EED03BE":
                    return Common.HRResource.GetResource("社会招聘", @"009004027177");
				case "9724B873-85C6-4FB4-A59B-8F06119FD508":
                    return Common.HRResource.GetResource("内部招聘", @"009004027183");
			}
			return "";
		}
		public static string GetAnnouceType(object ty)
		{
			// ToString lets both an integer 0 and the string "0" match the same case; a null
			// argument throws.
			switch (ty.ToString())
			{
				case "0":
                    return Common.HRResource.GetResource("内部", @"009004027178");
				case "1":
                    return Common.HRResource.GetResource("外部", @"009004027179");
				case "2":
                    return Common.HRResource.GetResource("内部和外部", @"009004027180");
			}
			return "";
		}
		public static string GetActivityStatus(int sta)
		{
			switch (sta.ToString())
			{
				case "0":
                    return Common.HRResource.GetResource("未开始", @"009004027181");
				case "1":
                    return Common.HRResource.GetResource("进行中", @"009004027182");
				case "2":
                    // Status 2 uses the same resource key as status 3 in GetRecruitUnitStatus.
                    return Common.HRResource.GetResource("已关闭", @"009004027127");
			}
			return "";
		}
		/// <summary>
		/// 转换性别
		/// </summary>
		public static string GetSexName(string sextype)
		{
			// The match is exact, so "1" and "2" map, while values with spaces, other digits or
			// null return "".
			switch (sextype)
			{
				case "2":
                    return Common.HRResource.GetResource("女",@"009004027054");
				case "1":
                    return Common.HRResource.GetResource("男",@"009004027053");
			}
			return "";
		}
	}
}
