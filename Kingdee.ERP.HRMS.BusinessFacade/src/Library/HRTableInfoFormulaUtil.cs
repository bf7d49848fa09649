/*
 * Resolves values of info-set items for the formula editor. Ordinary employee and unit items are
 * read through a new HRTableInfoFormulaUtilDB. A fixed list of item ids is computed from business
 * objects instead: one reads the employee's primary position name, four read the employee's
 * speciality record, and five read EmployeeWorkInfo. GetSpecialUnitItemValue returns null for
 * every input.
 */
using System;
using Kingdee.ERP.HRMS.DataAccess.LibraryDB;


namespace Kingdee.ERP.HRMS.BusinessFacade.Library
{
    /// <summary>
    /// 为公式编辑器提供信息集项目的帮助类
    /// </summary>
    public class HRTableInfoFormulaUtil
    {
        /// <param name="emid">员工编号</param>
        /// <param name="fieldID">信息集项目编号</param>
        public static object GetHRInfoItemValue(Guid emid, Guid fieldID)
        {
            // A new DB helper is created on each call, so nothing is kept between lookups.
            HRTableInfoFormulaUtilDB ducDB = new HRTableInfoFormulaUtilDB();
            return ducDB.GetHRInfoItemValue(emid, fieldID);
        }

        /// <summary>
        /// 处理特殊生成字段
        /// </summary>
        public static object GetSpecialHRItemValue(string emid, string itemId)
        {
            object o = null;

            HumanSystem.Employee oEmployee = null;
            HumanSystem.EmployeeWorkInfo oWorkInfo = null;
            Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Speciality.EmployeeSpeciality oESpcay = null;


            // These five ids need an Employee. Any other id, known or not, goes to the else branch
            // and loads EmployeeWorkInfo instead.
            if (itemId == "40FE7A52-D68D-41AD-99E6-DA0FCA83439C" ||
                itemId == "ACE2B68C-9A94-45A6-85DB-412E9C15782D" ||
                itemId == "70A45A1D-DB3D-41E3-BA03-31466D5D1950" ||
                itemId == "8A1D2C49-F1D7-4E3C-8F4B-AB3E5DCFBE14" ||
                itemId == "F78E6933-E683-4D77-85E6-F18C94F9B53B")
            {
                // new Guid throws FormatException when emid is not a GUID string.
                oEmployee = new Kingdee.ERP.HRMS.BusinessFacade.HumanSystem.Employee(new Guid(emid));

                // Only the first id reads the Employee directly. The other four need the
                // speciality record, and a missing record makes the whole lookup return null.
                if (itemId != "40FE7A52-D68D-41AD-99E6-DA0FCA83439C")
                {
                    oESpcay = HumanSystem.Speciality.GetEmployeeSpeciality(oEmployee);
                    if (oESpcay == null)
                    {
                        return null;
                    }

                }
            }
            else
            {
                oWorkInfo = new HumanSystem.EmployeeWorkInfo(new Guid(emid));
                if (oWorkInfo == null)
                {
                    return null;
                }
            }

            // Matching is exact and case-sensitive. The same GUID written in lower case goes
            // through the work-info branch, matches no case and returns null.
            switch (itemId)
            {
                #region 专长

                case "40FE7A52-D68D-41AD-99E6-DA0FCA83439C":
                    o = oEmployee.PrimaryPosition.Name;
                    break;
                case "ACE2B68C-9A94-45A6-85DB-412E9C15782D":
                    o = oESpcay.Title.Name;
                    break;
                case "70A45A1D-DB3D-41E3-BA03-31466D5D1950":
                    o = oESpcay.Title.Category.Name;
                    break;
                case "8A1D2C49-F1D7-4E3C-8F4B-AB3E5DCFBE14":
                    o = oESpcay.Title.Level.Name;
                    break;
                case "F78E6933-E683-4D77-85E6-F18C94F9B53B":
                    // The award date is returned as the property's own type, boxed into object.
                    o = oESpcay.AwardDate;
                    break;


                #endregion
                #region 工龄
                case "8384A356-BA5B-4DFD-81B7-CDE7803D64D9":
                    o = oWorkInfo.PrimaryPosition.Job.Name;
                    break;
                case "AAA97831-1D3B-4553-98ED-5DBA24E132F8":
                    o = oWorkInfo.GroupServiceYear;
                    break;
                case "19839E7E-5807-43F7-9AAC-F55F9E6F6BC0":
                    o = oWorkInfo.ServiceYear;
                    break;
                case "8637E169-3D40-469B-9DE4-6123B751B3BA":
                    o = oWorkInfo.DeptServiceYear;
                    break;
                case "83E5FB03-FB00-4F4E-A38D-3B5F6FF50CCB":
                    o = oWorkInfo.EmploymentUnitName;
                    break;
                #endregion
            }

            // Stays null for any itemId that no case matched.
            return o;


        }


        /// <summary>
        /// 获得组织机构信息集项目的值
        /// </summary>
        /// <param name="unitID">组织ID</param>
        /// <param name="fieldID">信息集编号</param>
        /// <returns></returns>
        public static object GetUnitItemValue(Guid unitID, Guid fieldID)
        {
            HRTableInfoFormulaUtilDB ducDB = new HRTableInfoFormulaUtilDB();
            return ducDB.GetUnitItemValue(unitID, fieldID);
        }


        /// <summary>
        /// 获得特殊组织信息项目的值
        /// </summary>
        public static object GetSpecialUnitItemValue(Guid unitID, Guid fieldID)
        {
            // Ignores both arguments and always returns null.
            object o = null;
            return o;
        }
    }
}
