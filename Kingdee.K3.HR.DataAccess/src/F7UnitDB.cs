/*
 * Queries org_unit for a unit lookup, always limited to active units (StatusID '1') whose code is
 * KD01 or starts with 'KD01.'. Each method appends caller-supplied SQL text (unitCodeSQL, and for
 * details the MakeConditionSql output) after that fixed filter, so those fragments must continue
 * the WHERE clause. Parent codes are derived from the dotted Code rather than read from a column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.ServerCommon.Data;

namespace Kingdee.K3.HR.DataAccess
{
   public  class F7UnitDB : F7BaseDB
    {
       public F7UnitDB(){}


       public string GetGroupKeyValue(string id ,string unitCodeSQL)
       {
           StringBuilder strSql = new StringBuilder();
           // Returns Code for one unit ID; the ID is bound as a parameter, while unitCodeSQL
           // follows "and id = @id" as plain text.
           strSql.Append(@"select Code
                 from org_unit 
                 where 1 = 1  and  ORG_Unit.StatusID = '1'  
                          and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%'))                                        
                      and id = @id ");
           strSql.Append(unitCodeSQL);
          string strUnitCodeValue = strSql.ToString();
          // new Guid(id) throws for a null or malformed id before any query runs.
          object res = DbUtils.ExecuteScalar(strUnitCodeValue,
              DbUtils.MakeGuidInParam("@id", new Guid(id)));
          // No matching row gives an empty string.
          if(res != null)
          {
              return res.ToString();
          }
           return string.Empty;
       }

        /// <summary>
        /// 获取第一级数据 
        /// </summary>
        /// <param name="unitCodeSQL"></param>
        /// <returns></returns>
       public DataTable GetGroupData(string unitCodeSQL)
       {
            StringBuilder strSql = new StringBuilder();
            // ParentCode strips the last dotted segment: for KD01.02.03, reverse puts the first
            // '.' at position 3 and len is 10, so left(code, 7) is KD01.02; KD01 has no dot,
            // charindex is 0, and it becomes its own parent.
            strSql.Append(@" select left(code, len(code) - charindex('.', reverse(code))) ParentCode, 
                            Code, 
                            K3UnitCode,
                            ID , 
                            Name, 
                            FullName
                     from org_unit 
                     where 1 = 1  and  ORG_Unit.StatusID = '1'  
                          and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%'))");
            strSql.Append(unitCodeSQL);

            string strUnitSql = strSql.ToString();
            DataTable unitTable = DbUtils.ExecuteDataTable(strUnitSql);
          return unitTable;
       }

       public DataTable GetDetailData(List<F7FieldCondition> conditionList, string unitCodeSQL)
       {
            StringBuilder strSql = new StringBuilder();
            string sqlCondition = MakeConditionSql(conditionList);

            strSql.Append(@"select left(code, len(code) - charindex('.', reverse(code))) ParentCode, 
                            Code, 
                            K3UnitCode,
                            ID , 
                            Name, 
                            FullName,
                            SelfCode
                     from org_unit 
                     where 1 = 1  and  ORG_Unit.StatusID = '1'  
                          and ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%')) ");
            // Conditions, then unitCodeSQL, then the ORDER BY are appended in that order, so
            // neither fragment may carry its own ORDER BY.
            strSql.Append(sqlCondition);
            strSql.Append(unitCodeSQL);
            strSql.Append(@"  order by ORG_UNIT.ordercode asc");
            string strUnitSql = strSql.ToString();
            DataTable unitTable = DbUtils.ExecuteDataTable(strUnitSql);
           return unitTable;
       }

        /// <summary>
        /// 根据单位主键获取单位信息
        /// </summary>
        /// <param name="unitID"></param>
        /// <returns></returns>
       public DataTable GetUnitInfo(Guid unitID)
       {
           StringBuilder strSql = new StringBuilder();
           // Unlike the other queries, this returns only ID, Name and FullName, and an inactive
           // unit or one outside KD01 yields an empty table.
           strSql.Append(@"
               SELECT ID , 
                      Name, 
                      FullName
               FROM ORG_Unit 
               WHERE 1 = 1  AND  ORG_Unit.StatusID = '1'  
                          AND ((ORG_Unit.code ='KD01' or ORG_Unit.code like 'KD01.%'))
                    and ID = @ID
                ");
           DataTable unitInfoTable = DbUtils.ExecuteDataTable(strSql.ToString(), DbUtils.MakeGuidInParam("@ID", unitID));
           return unitInfoTable;
       }
       
    }
}
