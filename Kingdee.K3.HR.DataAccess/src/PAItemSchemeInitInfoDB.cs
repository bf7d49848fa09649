/*
 * Loads the pay-archive items of field type 1 and shapes them for a floating scheme, limited to
 * those the user holds rights on when rights are checked. GetMergeSingleDetail lays the items out
 * by a scheme's group list into a DataSet with three tables: the full source table, the grouped
 * items sorted by sequence, and a group table joined to them by FGroupID. GetRealTimeScheme
 * instead prunes a SchemeInfo in place, dropping details whose item is not found and attaching
 * field metadata with a language-specific grid name to the rest. Both read their items through
 * GetOriginPAItemDetailSource, which picks one of the two SQL texts built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Kingdee.K3.HR.Common.Model.PAMaintainScheme;
using Kingdee.K3.HR.ServerCommon.Data;
using Kingdee.K3.HR.Common.Resource;
using Kingdee.K3.HR.Common.Model.DynamicMaintainScheme;
using System.Globalization;
using Kingdee.K3.HR.ServerCommon;

namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 档案浮动方案信息数据库层
    /// </summary>
    /// <remarks>如无特殊，均是默认换成当前用户实时数据</remarks>
    public class PAItemSchemeInitInfoDB
    {
        /// <summary>
        /// Query for every item with FFieldType 1, used when user rights are not checked; it is set
        /// once in the constructor.
        /// </summary>
        private string _noCheckRightSql;
        private string _needCheckRightSql;

        public PAItemSchemeInitInfoDB()
        {
            _noCheckRightSql = @"SELECT FItemID,FItemName,Fattrib,FSno,FCurrencyID,
                    FEmpField,FIsPayRollData,Fweisu,FDataType,FFieldType,FFieldSize,
                    FIsEDit,FItemName_CHT,FItemName_EN,FIsRedeployData,FIsManagerVisable 
                    FROM  t_PAItem WHERE FFieldType=1";

            // Same columns, limited to items on which the user, directly or through a nonzero
            // group, holds an FType 3 row in t_PaItemRight; DISTINCT removes repeats when several
            // such rows match one item.
            _needCheckRightSql = @"
                    SELECT DISTINCT b.FItemID,FItemName,Fattrib,FSno,FCurrencyID,
                    FEmpField,FIsPayRollData,Fweisu,FDataType,FFieldType,FFieldSize,
                    FIsEDit,FItemName_CHT,FItemName_EN,FIsRedeployData,FIsManagerVisable
                    FROM  t_PAItem b 
                    INNER JOIN t_PaItemRight c ON c.FItemID = b.FitemID 
                    --FType:0,查看权；3,查看和修改权
                    WHERE c.FType = 3
                    AND (c.FUserID IN  (Select FGroupID From t_Group Where FGroupID <> 0 
                    And FUserID=@k3UserID ) OR c.FUserID=@k3UserID ) 
                    AND b.FFieldType =1";
        }

        #region 主体
        /// <summary>
        /// 获得档案浮动方案的合并详细多维表
        /// </summary>
        /// <param name="k3UserID">K3用户的ID</param>
        /// <param name="paItemSchemeGroupList">档案浮动方案组分组列表（此列表可为NULL；此时代表全部显示所有项目）</param>
        /// <param name="isCheckUserRight">是否检查用户权限</param>
        /// <returns></returns>
        public DataSet GetMergeSingleDetail(int k3UserID, List<PAItemSchemeGroup> paItemSchemeGroupList, bool isCheckUserRight)
        {
            // The session culture is given to the new tables as their Locale, so their sorting and
            // string comparisons follow the user's culture.
            CultureInfo cultureInfo = ClientGroup.GetCurrent().Session.CultureInfo;

            // 用户的档案项目源数据集：
            // 用于保存用户有权限维护的档案项目明细
            DataTable dt = GetOriginPAItemDetailSource(k3UserID, isCheckUserRight);

            // A DataTable can belong to only one DataSet, so the queried table is detached here
            // before it is added to the new DataSet built at the end.
            dt.DataSet.Tables.Remove(dt);
            dt.TableName = "SourceTable";

            // 用于最后用于显示的，按组列表顺序排序的项目选项
            DataColumn dataColumn = new DataColumn("FGroupID", typeof(Guid));
            // FGroupID stays DBNull in the source table for every item no group claims; the
            // grouping loop writes an id only into rows it places.
            dataColumn.DefaultValue = DBNull.Value;
            dt.Columns.Add(dataColumn);

            // Clone copies the schema without rows, including the new FGroupID column, so
            // destination rows can be filled column by column from source rows.
            DataTable dest = dt.Clone();
            dest.TableName = "DestinationTable";
            dest.Locale = cultureInfo;

            // 用于存储按组分类的列表：【组】
            DataTable groupTable = new DataTable();
            groupTable.TableName = "GroupTable";
            DataColumn colGroupName = new DataColumn("FGroupName", typeof(string));
            colGroupName.DefaultValue = DBNull.Value;
            DataColumn colGroupID = new DataColumn("FGroupID", typeof(Guid));
            groupTable.Columns.Add(colGroupName);
            groupTable.Columns.Add(colGroupID);
            groupTable.Locale = cultureInfo;

            #region 避免为空保障 代码
            // With no groups, the group table gets one default group holding the fixed base-class
            // id and its name for the current language, and the destination table stays empty, so
            // the items exist only in SourceTable.
            if (paItemSchemeGroupList == null || paItemSchemeGroupList.Count == 0)
            {
                DataRow row = groupTable.NewRow();
                string languageFlag = ResourceProxy.Language;
                string groupName = "";
                switch (languageFlag.ToUpper())
                {
                    case "CHT":
                        groupName = "基本工資項目類";
                        break;
                    case "EN":
                        groupName = "Basic Salary Items Category";
                        break;
                    default:
                        groupName = "基本工资项目类";
                        break;
                }
                row[colGroupName] = groupName;
                row[colGroupID] = new Guid("68092101-0CAC-4A06-A00A-66BE46FC6EF3");
                groupTable.Rows.Add(row);
            }
            #endregion
            else
            {
                DataRow[] drTemp = null;
                DataRow row = null;
                string groupName = "";
                Guid baseClass = new Guid("68092101-0CAC-4A06-A00A-66BE46FC6EF3");
                Guid otherItem = new Guid("D8274C1C-94E2-4A39-8F3B-1121D972F8B7");
                foreach (PAItemSchemeGroup paItemSchemeGroup in paItemSchemeGroupList) // 以“组”为单位
                {
                    // 分组表的分组名称需处理成相应语言下的字符才可以展示，不能整体使用C#的多语言解决方案
                    row = groupTable.NewRow();
                    groupName = paItemSchemeGroup.GroupName;
                    // The name is replaced only when the id is the fixed base-class id and the
                    // stored name is one of its three known spellings, so a group the user renamed
                    // keeps its own name; for example that id with the stored name Basic Salary
                    // Items Category is shown in Traditional Chinese when the language is CHT.
                    if (paItemSchemeGroup.GroupID == baseClass && (groupName == "基本工资项目" || groupName == "基本工資項目" || groupName == "Basic Salary Items Category"))
                    {
                        switch (ResourceProxy.Language.ToUpper())
                        {
                            case "CHT":
                                groupName = "基本工資項目類";
                                break;
                            case "EN":
                                groupName = "Basic Salary Items Category";
                                break;
                            default:
                                groupName = "基本工资项目类";
                                break;
                        }
                    }
                    // The same rule applies to the fixed other-items id and its three known
                    // spellings.
                    if (paItemSchemeGroup.GroupID == otherItem && (groupName == "一般工资项目" || groupName == "一般工資專案" || groupName == "Other Salary Items Category"))
                    {
                        switch (ResourceProxy.Language.ToUpper())
                        {
                            case "CHT":
                                groupName = "一般工資專案";
                                break;
                            case "EN":
                                groupName = "Other Salary Items Category";
                                break;
                            default:
                                groupName = "一般工资项目";
                                break;
                        }
                    }
                    row[colGroupName] = groupName;
                    row[colGroupID] = paItemSchemeGroup.GroupID;
                    groupTable.Rows.Add(row);

                    // 将组内项目按顺序排列到目标数组
                    foreach (PAItemSchemeDetail paItemSchemeDetail in paItemSchemeGroup.PAItemSchemeDetailList) // 以“项目”为单位
                    {
                        // Looks up the detail's item in the source table; items the user holds no
                        // right on, or items that are not field type 1, find no row and are left
                        // out of the destination.
                        drTemp = dt.Select(string.Format("FItemID = '{0}'", paItemSchemeDetail.ItemID));

                        // Only a single match is copied. An item listed in two groups is copied
                        // once for each group, and its source row ends up carrying the id of the
                        // last group that lists it.
                        if (drTemp.Length == 1)
                        {
                            row = dest.NewRow();

                            // 复制行字段值
                            foreach (DataColumn dc in dt.Columns)
                            {
                                // Values are copied by column name; this works because dest was
                                // cloned from dt and so has the same column names.
                                row[dc.ColumnName] = drTemp[0][dc.ColumnName];
                            }

                            // The scheme's sequence replaces the stored FSno, so the sort below
                            // follows the scheme's order and not the item table's.
                            row["FSno"] = paItemSchemeDetail.Sequence;
                            row["FGroupID"] = paItemSchemeGroup.GroupID;
                            // Marking the source row lets users of SourceTable tell placed items,
                            // which have a non-null FGroupID, from unplaced ones.
                            drTemp[0]["FGroupID"] = paItemSchemeGroup.GroupID;

                            dest.Rows.Add(row);
                        }
                    }
                }
            } // 方案里不为空

            // 目标数组排序：
            // 将目标数组按照配置好的Sequence重新排序
            DataView dataView = dest.DefaultView;
            // The sort is on FSno alone across all groups, so rows of different groups interleave
            // by sequence: group A with sequences 1 and 3 and group B with 2 come out A1, B2, A3.
            dataView.Sort = "FSno";
            // ToTable returns a new table, and the relation below is built on this new table's
            // FGroupID column.
            dest = dataView.ToTable("DestinationTable");

            // 创建数据集，封装源数据集、目标数组、组列表
            DataSet dataSet = new DataSet();
            dataSet.Tables.Clear();
            dataSet.Tables.Add(dt);
            dataSet.Tables.Add(dest);
            dataSet.Tables.Add(groupTable);

            // 创建数据集内table间的联系：
            // 在项目数组内，是先按组别分开，再按组内顺序排列的
            // 在项目组中，FGroupID与项目数组的FGroupID构成一对多联系
            DataColumn gpIDChildColumn = dest.Columns["FGroupID"];

            // Adding the relation creates a unique constraint on GroupTable.FGroupID and a foreign
            // key on DestinationTable.FGroupID. A group list that repeats a GroupID therefore
            // makes Relations.Add throw. Every destination row carries an id taken from the group
            // list, so the foreign key holds.
            DataRelation relation = new DataRelation("OneGroup",
                colGroupID, gpIDChildColumn);

            dataSet.Relations.Add(relation);

            return dataSet;
        }

        /// <summary>
        /// 根据传入的用户ID、权限验证标识，获得最原始的档案浮动方案项目的数据集
        /// </summary>
        /// <param name="k3UserID">K3用户的ID</param>
        /// <param name="isCheckUserRight">是否检查用户权限</param>
        /// <returns></returns>
        private DataTable GetOriginPAItemDetailSource(int k3UserID, bool isCheckUserRight)
        {
            DataTable dt = new DataTable();

            // Only the rights-checked query binds @k3UserID; the unchecked one ignores the user
            // id.
            if (!isCheckUserRight)
            {
                dt = DbUtils.ExecuteDataTable(_noCheckRightSql);
            }
            else
            {
                dt = DbUtils.ExecuteDataTable(_needCheckRightSql,
                     DbUtils.MakeInt32InParam("@k3UserID", k3UserID)
                 );
            }

            return dt;
        }

        /// <summary>
        ///  根据实时数据处理方案对象
        /// </summary>
        /// <param name="schemeInfo">方案对象</param>
        /// <param name="k3UserID">K3用户的ID</param>
        /// <param name="isCheckUserRight">是否检查用户权限</param>
        /// <returns></returns>
        public SchemeInfo GetRealTimeScheme(SchemeInfo schemeInfo, int k3UserID, bool isCheckUserRight)
        {
            // 用户的档案项目源数据集：
            // 用于保存用户有权限维护的档案项目明细
            DataTable dt = GetOriginPAItemDetailSource(k3UserID, isCheckUserRight);

            // DealActualSchemeInfo edits the lists inside schemeInfo, so the object returned is
            // the same instance that was passed in, now pruned.
            DealActualSchemeInfo(dt, schemeInfo);

            return schemeInfo;
        }

        #region 内部方法

        /// <summary>
        /// 根据实时数据，处理方案对象
        /// </summary>
        /// <param name="originSchemeDataTable"></param>
        /// <param name="schemeInfo"></param>
        private void DealActualSchemeInfo(DataTable originSchemeDataTable, SchemeInfo schemeInfo)
        {
            List<PAItemSchemeGroup> listPaItemSchemeGroup = schemeInfo.PAItemSchemeGroupList;
            List<PAItemSchemeDetail> listPaItemSchemeDetail = null;

            // 没有按权限，查询原始的档案浮动方案项目明细
            HrPaItemField hrPaItemField = new HrPaItemField();
            HrPaItemFieldMetaData hrPaItemFieldMetaData = new HrPaItemFieldMetaData();

            int itemID;
            DataRow[] drTemp = null;
            string gridShowName;

            // Both loops run from the end so that RemoveAt on a detail does not shift the indexes
            // still to be visited; groups themselves are not removed, even when all their details
            // are.
            for (int i = listPaItemSchemeGroup.Count - 1; i >= 0; i--)
            {
                listPaItemSchemeDetail = listPaItemSchemeGroup[i].PAItemSchemeDetailList;
                for (int j = listPaItemSchemeDetail.Count - 1; j >= 0; j--)
                {
                    PAItemSchemeDetail detail = listPaItemSchemeDetail[j];
                    itemID = detail.ItemID;
                    // A detail is kept when its ItemID has at least one row in the source table,
                    // and only the first matching row is used.
                    if ((drTemp = originSchemeDataTable.Select(string.Format("FItemID = {0}", itemID))).Length > 0)
                    {
                        // Every kept detail gets FieldRightType.READ and AllowNull true, whatever
                        // it held before. It also gets a new HrPaItemField built from the matched
                        // row and named for the current language.
                        listPaItemSchemeDetail[j].FieldRightType = FieldRihtType.READ;
                        listPaItemSchemeDetail[j].AllowNull = true; // 物理模型默认可空
                        hrPaItemFieldMetaData = new HrPaItemFieldMetaData(drTemp[0]);
                        hrPaItemField = new HrPaItemField(hrPaItemFieldMetaData, Convert.ToString(hrPaItemFieldMetaData.ItemID));
                        gridShowName = GetGridShowName(hrPaItemFieldMetaData);
                        hrPaItemField.GridShowName = gridShowName;
                        listPaItemSchemeDetail[j].HRPaItemField = hrPaItemField;

                        hrPaItemField = new HrPaItemField();
                        hrPaItemFieldMetaData = new HrPaItemFieldMetaData();
                    }
                    else
                    {
                        // Details whose item is missing from the source table are dropped from the
                        // scheme's list.
                        listPaItemSchemeDetail.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// 根据语言得到列显示的名字
        /// </summary>
        /// <param name="paItemFieldMetaData"></param>
        /// <returns></returns>
        private string GetGridShowName(HrPaItemFieldMetaData paItemFieldMetaData)
        {
             string languageFlag = ResourceProxy.Language;
                string gridShowName;
                // The flag is upper-cased, so CHT and EN match in any letter case; any other value
                // falls back to FItemName.
                switch(languageFlag.ToUpper())
                {
                    case "CHT":
                        gridShowName = paItemFieldMetaData.ItemNameCHT;
                        break;
                    case "EN":
                        gridShowName = paItemFieldMetaData.ItemNameEN;
                        break;
                    default:
                        gridShowName = paItemFieldMetaData.ItemName;
                        break;
                }
             return gridShowName;
        }
        #endregion
        #endregion
    }
}
