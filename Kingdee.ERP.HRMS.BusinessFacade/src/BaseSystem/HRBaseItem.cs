/*
 * Manages rows of HR_Base_Item, a tree of coded items grouped by item class, where a child's code
 * is its parent's code plus a dot and one more segment. An instance is loaded by ID, by code, by
 * code and class, or from a DataRow. Its loaded fields then drive UpdateItem and DeleteItem, which
 * hand the private Do methods to JobTransaction.RunInTransaction. Static helpers check codes and
 * names for duplicates, create items, and add or remove HR_Base_ItemRef rows that tie an item to a
 * folder ID. The create, move and delete paths set FLevel from the parent's level plus one and
 * flip a parent's FDetail between 1 and 0 as it gains or loses children, with GetSubItemNumber's
 * split at the last dot underneath all of them.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    /// <summary>
    /// 个人基本信息项目
    /// </summary>
    public class HRBaseItem
    {
        /// <summary>
        /// Name column, read from FName; starts as "" so FName returns an empty string on an
        /// instance that was never loaded.
        /// </summary>
        private string m_itemName = "";

        /// <summary>
        /// new Guid() is Guid.Empty, so an instance built with the parameterless constructor has an
        /// empty ItemID; IntiItem treats Empty as having no ID to look up.
        /// </summary>
        protected Guid m_itemID = new Guid();
        /// <summary>
        /// Class ID as text; IntiItem sends it only when it is not "", and the tree operations
        /// scope their descendant queries to it.
        /// </summary>
        private string m_itemClassID;
        /// <summary>
        /// Dotted code such as "01.02.05", where the text before each dot names an ancestor;
        /// GetSubItemNumber splits it.
        /// </summary>
        private string m_itemNumber;
        /// <summary>
        /// Depth in the tree: 1 for a root, the parent's level plus one below it.
        /// </summary>
        private int m_itemLevel;
        /// <summary>
        /// Parent ID as text; DoUpdateItem and DoDeleteItem use it to set the old parent's FDetail
        /// flag back to 1.
        /// </summary>
        private string m_itemParentID;
        private string m_itemFullName;
        private string m_itemRemark;
        /// <summary>
        /// 1 while the row has no children, 0 once a child exists; create, move and delete adjust
        /// it on the parent.
        /// </summary>
        private int m_itemIsDetail;
        private int m_itemIsDeleted;
        /// <summary>
        /// A value of 1 makes DoDeleteItem refuse with a localized message.
        /// </summary>
        private int m_itemIsFixed;
        /// <summary>
        /// Set only when a constructor receives an empty key and exposed as NullObj; a non-empty
        /// key that matches no row throws instead.
        /// </summary>
        private bool m_newObj;

        /// <summary>
        /// Leaves every field at its default; the static create and reference methods use such an
        /// instance only as the target of the delegate they pass to JobTransaction.
        /// </summary>
        public HRBaseItem()
        {
        }

        /// <summary>
        /// A non-empty ID loads the row at once and throws if none matches; Guid.Empty yields an
        /// unloaded object flagged by NullObj.
        /// </summary>
        public HRBaseItem(Guid itemID)
        {
            this.m_itemID = itemID;
            if (!this.m_itemID.Equals(Guid.Empty))
            {
                this.IntiItem();
            }
            else
            {
                this.m_newObj = true;
            }
        }

        /// <summary>
        /// Looks the row up by code; itemNumber must not be null, since Equals is called on it, and
        /// an empty code yields an unloaded object flagged by NullObj.
        /// </summary>
        public HRBaseItem(string itemNumber)
        {
            this.m_itemNumber = itemNumber;
            if (!this.m_itemNumber.Equals(string.Empty))
            {
                this.IntiItem();
            }
            else
            {
                this.m_newObj = true;
            }
        }

        /// <summary>
        /// Looks the row up by code inside one class; an itemClassID of exactly "" makes IntiItem
        /// use the code-only query. An empty code leaves the object unloaded with NullObj set.
        /// </summary>
        public HRBaseItem(string itemNumber, string itemClassID)
        {
            this.m_itemNumber = itemNumber;
            this.m_itemClassID = itemClassID;
            if (!this.m_itemNumber.Equals(string.Empty))
            {
                this.IntiItem();
            }
            else
            {
                this.m_newObj = true;
            }
        }

        /// <summary>
        /// Builds from a row already fetched, with no query; the row must carry every column
        /// IntiItem(DataRow) reads, and FItemID must parse as a Guid. NullObj stays false.
        /// </summary>
        public HRBaseItem(DataRow dataRow)
        {
            this.m_itemID = new Guid(dataRow["FItemID"].ToString());
            this.m_itemNumber = dataRow["FNumber"].ToString();
            this.IntiItem(dataRow);
        }

        /// <summary>
        /// True only after an empty key reached the ID or code constructors.
        /// </summary>
        public bool NullObj
        {
            get { return this.m_newObj; }
        }

        /// <summary>
        /// 属性赋值
        /// </summary>
        /// <param name="item">对象</param>
        private void IntiItem(DataRow item)
        {
            // Copies every column into the fields; ID and code are read again even when the
            // DataRow constructor already set them. The integer flags pass through
            // DbUtils.GetInt32Value with 0 as its second argument.
            this.m_itemID = new Guid(item["FItemID"].ToString());
            this.m_itemNumber = item["FNumber"].ToString();
            this.m_itemClassID = item["FItemClassID"].ToString();
            this.m_itemName = item["FName"].ToString();
            this.m_itemParentID = item["FParentID"].ToString();
            this.m_itemLevel = DbUtils.GetInt32Value(item["FLevel"].ToString(), 0);
            this.m_itemIsDeleted = DbUtils.GetInt32Value(item["FDeleted"].ToString(), 0);
            this.m_itemIsDetail = DbUtils.GetInt32Value(item["FDetail"].ToString(), 0);
            this.m_itemRemark = item["FRemark"].ToString();
            this.m_itemFullName = item["FFullName"].ToString();
            this.m_itemIsFixed = DbUtils.GetInt32Value(item["FIsFixed"].ToString(), 0);
        }

        /// <summary>
        /// 初始化对象属性
        /// </summary>
        private void IntiItem()
        {
            // Chooses one query by key priority: a non-empty m_itemID wins, then the code with the
            // class when the class ID is not "", then the code alone; with neither key, item is
            // null.
            DataTable item;

            DbInfo dbInfo = new DbInfo();
            string strSql = "";

            if (m_itemID != Guid.Empty)
            {
                strSql = @"select * from HR_Base_Item 
                            where FItemID = ?";

                dbInfo.RunSelectCommand(strSql, out item, DbUtils.MakeGuidInParam("FItemID", m_itemID));
            }
            else if (m_itemNumber != string.Empty)
            {
                // A class ID of exactly "" selects the code-only query, which can match the same
                // code in several classes; only the first returned row is used.
                if (m_itemClassID != string.Empty)
                {
                    strSql = @"select * from HR_Base_Item 
                            where FNumber = ? and FItemClassid = ? ";

                    // Both text parameters are declared with size 80.
                    dbInfo.RunSelectCommand(strSql, out item, DbUtils.MakeNVarCharInParam("FNumber", m_itemNumber, 80),
                                            DbUtils.MakeNVarCharInParam("FItemClassid", m_itemClassID, 80));
                }
                else
                {
                    strSql = @"select * from HR_Base_Item 
                            where FNumber = ? ";

                    dbInfo.RunSelectCommand(strSql, out item, DbUtils.MakeNVarCharInParam("FNumber", m_itemNumber, 80));
                }
            }
            else
            {
                item = null;
            }
            // An empty result, or no key at all, throws, so the lookup constructors never hand
            // back an object for a missing row.
            if (item != null && item.Rows.Count > 0)
            {
                DataRow rshItem = item.Rows[0];
                IntiItem(rshItem);
            }
            else
                throw new Exception("HRBaseItem is not exists!");
        }

        /// <summary>
        /// ItemID
        /// </summary>
        public Guid ItemID
        {
            get { return this.m_itemID; }
        }

        /// <summary>
        /// FItemClassID
        /// </summary>
        public string FItemClassID
        {
            get { return this.m_itemClassID; }
        }

        /// <summary>
        /// FItemParentID
        /// </summary>
        public string FItemParentID
        {
            get { return this.m_itemParentID; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string FName
        {
            get { return this.m_itemName; }
        }

        /// <summary>
        /// 代码
        /// </summary>
        public string FNumber
        {
            get { return this.m_itemNumber; }
        }

        /// <summary>
        /// 是否明细
        /// </summary>
        public int FDetail
        {
            get { return this.m_itemIsDetail; }
        }

        /// <summary>
        /// FLevel
        /// </summary>
        public int FLevel
        {
            get { return this.m_itemLevel; }
        }

        /// <summary>
        /// FDeleted
        /// </summary>
        public int FDeleted
        {
            get { return this.m_itemIsDeleted; }
        }

        /// <summary>
        /// FIsFixed
        /// </summary>
        public int FIsFixed
        {
            get { return this.m_itemIsFixed; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string FRemark
        {
            get { return this.m_itemRemark; }
        }

        /// <summary>
        /// 下级代码
        /// </summary>
        public string SubItemNumber
        {
            get
            {
                string parentItemNumber = "";
                // Returns only the last segment, such as "05" for "01.02.05"; the parent part is
                // discarded.
                return GetSubItemNumber(this.FNumber, out parentItemNumber);
            }
        }

        /// <summary>
        /// 上级代码
        /// </summary>
        public string ParentItemNumber
        {
            get
            {
                string parentItemNumber = "";
                // Everything before the last dot: "01.02" for "01.02.05", and "" for a
                // single-segment code such as "01".
                GetSubItemNumber(this.FNumber, out parentItemNumber);
                return parentItemNumber;
            }
        }

        /// <summary>
        /// 所属于类别
        /// </summary>
        public HRBaseItemClass HRBaseItemClass
        {
            get
            {
                // Builds a new HRBaseItemClass on every read; FItemClassID must hold Guid text or
                // the Guid constructor throws.
                HRBaseItemClass itemClass = new HRBaseItemClass(new Guid(this.FItemClassID));
                return itemClass;
            }
        }

        /// <summary>
        /// 文本参数
        /// </summary>
        private static IDbDataParameter MakeTextParam(string paramName, string value)
        {
            // null becomes "", and the size is the text length but at least 1, so an empty string
            // still gets size 1 while "abc" gets 3.
            string text = value ?? "";
            return DbUtils.MakeNVarCharInParam(paramName, text, Math.Max(text.Length, 1));
        }

        #region IsExistsNumber
        /// <summary>
        /// 是否存在代码
        /// </summary>
        /// <param name="number">代码</param>
        /// <param name="fitemClassid">基础资料类型ID</param>
        /// <returns>是否存在</returns>
        public static bool IsExistsNumber(string number, Guid fitemClassid)
        {
            // Counts items whose class, joined through HR_Base_Itemclass, has this ID and whose
            // code equals number exactly; any count above zero means the code is taken.
            string strSql = @"select count(*) from HR_Base_Item 
                            join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid
                            where HR_Base_Itemclass.FItemClassid = ? 
                            and HR_Base_Item.FNumber = ?                            
                            ";

            IDbDataParameter[] paramList = new IDbDataParameter[2];
            paramList[0] = DbUtils.MakeGuidInParam("FItemClassid", fitemClassid);
            // The code parameter is declared with size 80.
            paramList[1] = DbUtils.MakeNVarCharInParam("FNumber", number, 80);
            object codeCount = DbUtils.RunScalarCommand(strSql, paramList);
            int codeCountInt = DbUtils.GetInt32Value(codeCount);

            if (codeCountInt <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 是否存在代码
        /// </summary>
        /// <param name="number">代码</param>
        /// <param name="fbusinessTypeID">业务类型ID</param>
        /// <returns>是否存在</returns>
        public static bool IsExistsNumber(string number, string fbusinessTypeID)
        {
            // Same count as the Guid overload, but matched on the class's FBusinessTypeID, so a
            // code used in any class of that business type counts.
            string strSql = @"select count(*) from HR_Base_Item 
                            join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid
                            where HR_Base_Itemclass.FBusinessTypeID = ? 
                            and HR_Base_Item.FNumber = ?                            
                            ";

            IDbDataParameter[] paramList = new IDbDataParameter[2];
            // fbusinessTypeID must be Guid text; otherwise new Guid throws before the query runs.
            paramList[0] = DbUtils.MakeGuidInParam("FBusinessTypeID", new Guid(fbusinessTypeID));
            paramList[1] = DbUtils.MakeNVarCharInParam("FNumber", number, 80);
            object codeCount = DbUtils.RunScalarCommand(strSql, paramList);
            int codeCountInt = DbUtils.GetInt32Value(codeCount);

            if (codeCountInt <= 0)
                return false;
            else
                return true;
        }
        #endregion

        #region IsExistsName
        /// <summary>
        /// 是否存在名称
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="fitemClassid">基础资料类型ID</param>
        /// <returns>是否存在</returns>
        public static bool IsExistsName(string name, Guid fitemClassid)
        {
            // Counts items in the class whose Fname equals name exactly; the two other name
            // columns are not checked.
            string strSql = @"select count(*) from HR_Base_Item 
                            join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid
                            where HR_Base_Itemclass.FItemClassid = ? 
                            and HR_Base_Item.Fname = ?                            
                            ";

            IDbDataParameter[] paramList = new IDbDataParameter[2];
            paramList[0] = DbUtils.MakeGuidInParam("FItemClassid", fitemClassid);
            paramList[1] = DbUtils.MakeNVarCharInParam("Fname", name, 80);
            object codeCount = DbUtils.RunScalarCommand(strSql, paramList);
            int codeCountInt = DbUtils.GetInt32Value(codeCount);

            if (codeCountInt <= 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 是否存在名称
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="fbusinessTypeID">业务类型ID</param>
        /// <returns>是否存在</returns>
        public static bool IsExistsName(string name, string fbusinessTypeID)
        {
            // Same name count, scoped to every class of the business type instead of one class.
            string strSql = @"select count(*) from HR_Base_Item 
                            join HR_Base_Itemclass  on HR_Base_Itemclass.FItemClassID=HR_Base_Item.FItemClassid
                            where HR_Base_Itemclass.FBusinessTypeID = ? 
                            and HR_Base_Item.Fname = ?                            
                            ";

            IDbDataParameter[] paramList = new IDbDataParameter[2];
            paramList[0] = DbUtils.MakeGuidInParam("FBusinessTypeID", new Guid(fbusinessTypeID));
            paramList[1] = DbUtils.MakeNVarCharInParam("Fname", name, 80);
            object codeCount = DbUtils.RunScalarCommand(strSql, paramList);
            int codeCountInt = DbUtils.GetInt32Value(codeCount);

            if (codeCountInt <= 0)
                return false;
            else
                return true;
        }
        #endregion

        /// <summary>
        /// 检查代码
        /// </summary>
        /// <param name="number">代码</param>
        /// <returns>是否为有效的代码</returns>
        public static bool IsValidSubNumber(string number)
        {
            string parentItemNumber = "";
            // Valid means the part after the last dot is not empty: "01.02" passes, while "01."
            // and "" fail.
            string subItemNumber = GetSubItemNumber(number, out parentItemNumber);
            if (subItemNumber != "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region CheckData
        /// <summary>
        /// 检查输入数据的正确性
        /// </summary>
        /// <param name="name">检查的名称</param>
        /// <param name="oldName">保存时用的返出参数</param>
        /// <param name="number">代码</param>
        /// <param name="oldNumber">保存时用的返出参数</param>
        /// <param name="fitemClassid">基础资料类别ID</param>
        /// <returns></returns>
        public static string CheckData(string name, string oldName, string number, string oldNumber, Guid fitemClassid)
        {
            string parentItemNumber = "";

            //输入的代码不为空时，检查上级代码是否存在
            GetSubItemNumber(number, out parentItemNumber);

            // The checks run in a fixed order and the first failure returns its message: parent
            // exists, name free, code free, no trailing dot. For "01." the parent "01" is checked
            // first, so a missing "01" reports the parent message instead of the trailing-dot one.
            if (parentItemNumber != "" && !IsExistsNumber(parentItemNumber, fitemClassid))
            {
                return HRResource.GetResource("上级代码在数据库中不存在，请重新输入！", "009004027496");
            }
            //检查输入
            if (name != oldName && IsExistsName(name, fitemClassid))
            {
                return HRResource.GetResource("该名称在数据库中已经存在，请重新输入！", "009004027490");
            }
            if (number != oldNumber && IsExistsNumber(number, fitemClassid))
            {
                return HRResource.GetResource("该代码在数据库中已经存在，请重新输入！", "009004027491");
            }
            // The trailing-dot check comes last, after the database lookups have passed.
            if (!IsValidSubNumber(number))
            {
                return HRResource.GetResource("该代码输入有误，最后一个字符不能为点号！", "009004027497");
            }

            // Success is the literal string "true"; every failure returns a localized message
            // instead.
            return "true";
        }

        /// <summary>
        /// 检查输入数据的正确性
        /// </summary>
        /// <param name="name">检查的名称</param>
        /// <param name="oldName">保存时用的返出参数</param>
        /// <param name="number">代码</param>
        /// <param name="oldNumber">保存时用的返出参数</param>
        /// <param name="fbusinessTypeID">业务类型ID</param>
        /// <returns></returns>
        public static string CheckData(string name, string oldName, string number, string oldNumber, string fbusinessTypeID)
        {
            // Same sequence as the Guid overload, with each lookup scoped to the business type
            // rather than one class.
            string parentItemNumber = "";

            //输入的代码不为空时，检查上级代码是否存在
            GetSubItemNumber(number, out parentItemNumber);

            if (parentItemNumber != "" && !IsExistsNumber(parentItemNumber, fbusinessTypeID))
            {
                return HRResource.GetResource("上级代码在数据库中不存在，请重新输入！", "009004027496");
            }
            //检查输入
            if (name != oldName && IsExistsName(name, fbusinessTypeID))
            {
                return HRResource.GetResource("该名称在数据库中已经存在，请重新输入！", "009004027490");
            }
            if (number != oldNumber && IsExistsNumber(number, fbusinessTypeID))
            {
                return HRResource.GetResource("该代码在数据库中已经存在，请重新输入！", "009004027491");
            }
            if (!IsValidSubNumber(number))
            {
                return HRResource.GetResource("该代码输入有误，最后一个字符不能为点号！", "009004027497");
            }

            return "true";
        }
        #endregion

        public static string GetItemClassID(string fbusinessTypeID)
        {
            string strSql = "Select FItemClassID from HR_Base_ItemClass WHERE FBusinessTypeID=?";
            // The business type is sent as a text parameter here, unlike the Guid parameters used
            // by IsExistsNumber and IsExistsName.
            object itemClassId = DbUtils.RunScalarCommand(strSql, new IDbDataParameter[] { MakeTextParam("FBusinessTypeID", fbusinessTypeID) });
            // A null result gives "", and a DBNull result also gives "" because its ToString is
            // empty.
            if (itemClassId != null && itemClassId.ToString() != "")
            {
                return itemClassId.ToString();
            }
            return "";
        }

        /// <summary>
        /// 新建对象
        /// </summary>
        ///<param name="name">名称</param>
        ///<param name="number">代码</param>
        ///<param name="remark">描述</param>
        /// <returns>对象ID</returns>
        public static string CreateItem(string name, string number, string remark, Guid fitemClassID)
        {
            // A blank instance serves only as the delegate target; DoCreateItem reads no instance
            // fields.
            HRBaseItem item = new HRBaseItem();
            JobTransaction transaction = new JobTransaction();
            // The four arguments reach DoCreateItem as a params array in this order; the result is
            // the new item ID or a localized error message.
            return (transaction.RunInTransaction(new RunInTransactionWithParamsReturnString(item.DoCreateItem), name, number, remark, fitemClassID));
        }

        /// <summary>
        /// 新建对象
        /// </summary>
        ///<param name="name">名称</param>
        ///<param name="number">代码</param>
        ///<param name="remark">描述</param>
        /// <returns>对象ID</returns>
        public static string CreateItem(string name, string number, string remark, string fbusinessTypeID)
        {
            // If no class has this business type the result is "", and new Guid below then throws
            // FormatException before DoCreateItem runs.
            string fItemClassID = GetItemClassID(fbusinessTypeID);

            HRBaseItem item = new HRBaseItem();
            JobTransaction transaction = new JobTransaction();
            return (transaction.RunInTransaction(new RunInTransactionWithParamsReturnString(item.DoCreateItem), name, number, remark, new Guid(fItemClassID)));
        }

        /// <summary>
        /// 引用对象
        /// </summary>
        ///<param name="newItemID">新的对象</param>
        ///<param name="oldItemID">老的对象</param>
        ///<param name="itemRefID">要引用的文件夹</param>
        /// <returns>对象ID</returns>
        public static string RefItem(Guid newItemID, Guid oldItemID, Guid itemRefID)
        {
            HRBaseItem item = new HRBaseItem();
            JobTransaction transaction = new JobTransaction();
            // Arguments reach DoRefItem as new ID, old ID, folder ID; Guid.Empty for one of the
            // item IDs selects the add or remove case there.
            return (transaction.RunInTransaction(new RunInTransactionWithParamsReturnString(item.DoRefItem), newItemID, oldItemID, itemRefID));
        }

        /// <summary>
        /// 删除引用对象
        /// </summary>
        ///<param name="itemID">引用前的对象ID</param>
        ///<param name="itemRefID">要删除的文件夹</param>
        public static void DeleteRefItem(Guid itemID, Guid itemRefID)
        {
            string strItemID = itemID.ToString();
            string strItemRefID = itemRefID.ToString();
            if (strItemID != "" && strItemRefID != "")
            {
                // Removes only the HR_Base_ItemRef row linking this item to this folder; the item
                // row itself stays.
                string strSql = @"Delete from HR_Base_ItemRef where FitemId='" + strItemID + "' And FRefId='" + strItemRefID + "'";
                DbUtils.RunCommand(strSql);
            }
        }

        /// <summary>
        /// 获取下级代码
        /// </summary>
        /// <param name="fItemNumber">代码</param>
        /// <param name="parentItemNumber">上级代码</param>
        /// <returns></returns>
        public static string GetSubItemNumber(string fItemNumber, out string parentItemNumber)
        {
            string subItemNumber = fItemNumber;
            // Splits on every dot, returns the last piece and puts the text before the last dot in
            // parentItemNumber. "01.02.05" gives "05" with parent "01.02"; "01" gives "01" with
            // parent ""; "01." gives "" with parent "01". A null code throws.
            string[] arrSubItemNumber = subItemNumber.Split('.');
            string returnItemNumber = arrSubItemNumber[arrSubItemNumber.Length - 1];


            if (arrSubItemNumber.Length != 1)
            {
                // Cuts off the last segment and its dot: for "01.02.05", 8 - 2 - 1 = 5 characters
                // remain, giving "01.02".
                parentItemNumber = fItemNumber.Substring(0, fItemNumber.Length - returnItemNumber.Length - 1);
            }
            else
            {
                parentItemNumber = "";
            }
            return returnItemNumber;
        }

        /// <summary>
        /// 更新
        /// </summary>
        ///<param name="name">名称</param>
        ///<param name="number">代码</param>
        ///<param name="remark">描述</param>
        /// <returns></returns>
        public string UpdateItem(string name, string number, string remark)
        {
            JobTransaction transaction = new JobTransaction();
            // DoUpdateItem reads this instance's loaded code, class, parent and level, so the
            // instance must have been loaded from the row being edited.
            return (transaction.RunInTransaction(new RunInTransactionWithParamsReturnString(this.DoUpdateItem), name, number, remark));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public string DeleteItem()
        {
            JobTransaction transaction = new JobTransaction();
            // DoDeleteItem uses the loaded code, class and parent, so the delete covers this row
            // and every code below it in the same class.
            return (transaction.RunInTransaction(new RunInTransactionReturnString(this.DoDeleteItem)));
        }

        /// <summary>
        /// 删除引用对象
        /// </summary>
        ///<param name="itemRefID">要删除的文件夹</param>
        public void DeleteRefItem(Guid itemRefID)
        {
            string itemID = this.ItemID.ToString();
            string strItemRefID = itemRefID.ToString();
            if (itemID != "" && strItemRefID != "")
            {
                // Same link removal as the static overload, using this instance's ID.
                string strSql = @"Delete from HR_Base_ItemRef where FitemId='" + itemID + "' And FRefId='" + strItemRefID + "'";
                DbUtils.RunCommand(strSql);
            }
        }

        /// <summary>
        /// 删除对象前，检查是否存在下级
        /// </summary>
        /// <param name="itemNumber">代码</param>
        /// <returns>是否存在</returns>
        private bool IsExistsSubItems(string itemNumber, string itemClassID)
        {
            // Matches any code that starts with the given code plus a dot, at any depth: for "01"
            // it counts "01.02" and "01.02.05" but not "010".
            string strSql = "Select count(*) from HR_Base_Item where Fnumber Like ? " + " AND FItemClassID = ?";
            object codeCount = DbUtils.RunScalarCommand(strSql, new IDbDataParameter[] { MakeTextParam("FNumber", itemNumber + ".%"), MakeTextParam("FItemClassID", itemClassID) });
            if (DbUtils.GetInt32Value(codeCount) > 0)
                return true;
            else
                return false;
        }

        #region DoCreateItem
        /// <summary>
        /// DoCreateItem
        /// </summary>
        ///<param name="strItemName">名称</param>
        ///<param name="strItemNumber">代码</param>
        ///<param name="strItemRemark">描述</param>
        private string DoCreateItem(params object[] list)
        {
            // list holds name, number, remark and class ID in the order CreateItem passes them;
            // the class ID must be Guid text.
            string strItemName = list[0].ToString();
            string strItemNumber = list[1].ToString();
            string strItemRemark = list[2].ToString();
            Guid fitemClassID = new Guid(list[3].ToString());

            string strSql = "";

            string strItemClassID = fitemClassID.ToString();
            if (strItemClassID == "")
            {
                throw new Exception("FItemClassID is not exists!");
            }
            // The new row's ID is generated here and returned on success.
            string strItemID = Guid.NewGuid().ToString();

            int intItemLevel = 0;
            int intParentIsDetail = 0;

            string strItemParentID = "";
            string strItemParent = "";

            string strSubItemNumber = strItemNumber;
            // A code ending in a dot has an empty last segment and is refused with a localized
            // message before any write.
            string strReturnNumber = GetSubItemNumber(strSubItemNumber, out strItemParent);
            if (strReturnNumber == "")
            {
                return HRResource.GetResource("错误的代码输入！", "009004027493");
            }
            // A dotted code needs its parent in the same class: the lookup constructor throws when
            // it is missing. The new level is the parent's plus one, so "01.02" under a level-1
            // "01" gets level 2.
            if (strItemParent != "")
            {
                HRBaseItem baseItem = new HRBaseItem(strItemParent, strItemClassID);
                // Kept with quotes so it drops straight into the SQL text, where the root branch
                // puts the bare word null.
                strItemParentID = "'" + baseItem.ItemID + "'";
                intItemLevel = baseItem.FLevel + 1;
                intParentIsDetail = baseItem.FDetail;
            }
            else
            {
                // A root stores FParentID as SQL null and starts at level 1.
                strItemParentID = "null";
                intItemLevel = 1;
                intParentIsDetail = 0;
            }

            // New rows start as leaves (FDetail 1) and not deleted (FDeleted 0); all three name
            // columns get the same name.
            strSql = @"INSERT INTO [HR_Base_Item]([FItemID], [FItemclassID],[FNumber], [FName], [FName_CHT],[FName_EN], 
                                    [FParentID],[FLevel], [FDetail], [FDeleted], [FRemark])
                        VALUES('" + strItemID + "','" + strItemClassID + "',?,?,?,?," + strItemParentID + "," + intItemLevel + ",1,0,?)";
            // Code, names and remark go as parameters; the ID, class, parent and level are already
            // in the SQL text.
            DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                MakeTextParam("FNumber", strItemNumber),
                MakeTextParam("FName", strItemName),
                MakeTextParam("FName_CHT", strItemName),
                MakeTextParam("FName_EN", strItemName),
                MakeTextParam("FRemark", strItemRemark) });

            //if its parent is detail,update the flag
            if (intItemLevel > 1 && intParentIsDetail == 1)
            {
                // The parent has just gained a child, so it stops being a leaf; a level above 1
                // means a parent was found.
                strSql = "UPDATE HR_Base_Item SET FDetail=0 WHERE FItemID=" + strItemParentID;
                DbUtils.RunCommand(strSql);
            }

            // Success returns the ID text and errors return a message, so both outcomes come back
            // as strings.
            return strItemID;
        }

        /// <summary>
        /// 新建对象
        /// </summary>
        ///<param name="name">名称</param>
        ///<param name="number">代码</param>
        ///<param name="remark">描述</param>
        ///<param name="parentId">上级ID</param>
        /// <returns>对象ID</returns>
        public static string DoCreateItem(string name, string number, string remark, string parentId, string fitemClassID)
        {
            // Unlike the private overload, parentId and the class ID come in as text, and this
            // method does not run itself through JobTransaction.
            string strSql = "";

            string strItemID = Guid.NewGuid().ToString();

            int intItemLevel = 0;
            int intParentIsDetail = 0;

            string strItemParentID = "";
            string strItemParent = "";
            string strItemNumber = "";

            string strSubItemNumber = number;

            string strReturn;

            // An empty class ID throws. The switch compares it upper-cased and trimmed, so case
            // and surrounding spaces do not affect matching, while the text as passed is what gets
            // stored.
            if (fitemClassID == "")
            {
                throw new Exception("FItemClassID is not exists!");
            }

            strReturn = "";

            switch (fitemClassID.ToUpper().Trim())
            {
                //组织类别 && 部门信息类
                case "C4C847A4-E239-40DD-AA8E-0424BFE64CE8":
                    {
                        // For this class the parent is found from the dotted code within the same
                        // class, as in the private overload.
                        strReturn = GetSubItemNumber(strSubItemNumber, out strItemParent);
                        if (strReturn == "")
                        {
                            return HRResource.GetResource("错误的代码输入！", "009004027493");
                        }

                        if (strItemParent != "")
                        {
                            HRBaseItem baseItem = new HRBaseItem(strItemParent, fitemClassID);
                            strItemParentID = "'" + baseItem.ItemID + "'";
                            intItemLevel = baseItem.FLevel + 1;
                            intParentIsDetail = baseItem.FDetail;
                        }
                        else
                        {
                            strItemParentID = "null";
                            intItemLevel = 1;
                            intParentIsDetail = 0;
                        }
                    }
                    break;

                //职位类别 &&  职位信息类
                case "14BA6361-D49E-48DB-9468-996922AC36CB":
                    {
                        // The second listed class uses the same code-based parent lookup.
                        strReturn = GetSubItemNumber(strSubItemNumber, out strItemParent);
                        if (strReturn == "")
                        {
                            return HRResource.GetResource("错误的代码输入！", "009004027493");
                        }

                        if (strItemParent != "")
                        {
                            HRBaseItem baseItem = new HRBaseItem(strItemParent, fitemClassID);
                            strItemParentID = "'" + baseItem.ItemID + "'";
                            intItemLevel = baseItem.FLevel + 1;
                            intParentIsDetail = baseItem.FDetail;
                        }
                        else
                        {
                            strItemParentID = "null";
                            intItemLevel = 1;
                            intParentIsDetail = 0;
                        }
                    }
                    break;
                default:
                    {
                        // Every other class takes its parent from parentId instead of the code. An
                        // empty parentId, or the fixed GUID compared here in upper case, makes a
                        // root whose FParentID is that fixed GUID rather than null.
                        if (parentId != "" && parentId.ToUpper() != "3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7")
                        {
                            // Loads the parent by ID, which throws if it does not exist. The
                            // stored code is the parent's code, a dot and number, so parent "01"
                            // with number "03" stores "01.03".
                            HRBaseItem baseItem = new HRBaseItem(new Guid(parentId));
                            strItemParentID = "'" + parentId + "'";
                            intItemLevel = baseItem.FLevel + 1;
                            intParentIsDetail = baseItem.FDetail;
                            strItemNumber = baseItem.FNumber + "." + number;
                        }
                        else
                        {
                            strItemParentID = "'3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7'";
                            intItemLevel = 1;
                            intParentIsDetail = 0;
                            strItemNumber = number;
                        }
                    }
                    break;
            }

            // Only the new ID and the computed parent and level are spliced into the text; class
            // ID, code, names and remark go as parameters.
            strSql = @"INSERT INTO [HR_Base_Item]([FItemID], [FItemclassID],[FNumber], [FName],[FName_CHT],[FName_EN], 
                                    [FParentID],[FLevel], [FDetail], [FDeleted], [FRemark])
                        VALUES('" + strItemID + "',?,?,?,?,?," + strItemParentID + "," + intItemLevel + ",1,0,?)";

            DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                MakeTextParam("FItemclassID", fitemClassID),
                MakeTextParam("FNumber", strItemNumber),
                MakeTextParam("FName", name),
                MakeTextParam("FName_CHT", name),
                MakeTextParam("FName_EN", name),
                MakeTextParam("FRemark", remark) });

            //if its parent is detail,update the flag
            if (intItemLevel > 1 && intParentIsDetail == 1)
            {
                // Clears FDetail on the row whose ID is parentId when the new row sits below level
                // 1 and the parent read earlier had FDetail 1.
                strSql = "UPDATE HR_Base_Item SET FDetail=0 WHERE FItemID=?";
                DbUtils.RunCommand(strSql, new IDbDataParameter[] { MakeTextParam("FItemID", parentId) });
            }

            return strItemID;
        }
        #endregion

        #region DoUpdateItem
        /// <summary>
        /// DoUpdateItem
        /// </summary>
        ///<param name="name">名称</param>
        ///<param name="number">代码</param>
        ///<param name="remark">描述</param>
        public static void DoUpdateItem(string name, string number, string remark, string parentId, string fitemClassID, string fitemID)
        {
            // Rewrites one row by fitemID, computing parent and level the same way as the static
            // DoCreateItem; rows with codes below it are not renamed here.
            string strSql = "";

            int intItemLevel = 0;
            int intParentIsDetail = 0;

            string strItemParentID = "";
            string strItemNumber = "";
            string strItemParent = "";

            string strSubItemNumber = number;
            string strReturnNumber = "";


            if (fitemClassID == "")
            {
                throw new Exception("FItemClassID is not exists!");
            }

            // Matching is on the upper-cased, trimmed class ID, as in the static DoCreateItem.
            switch (fitemClassID.ToUpper().Trim())
            {
                case "C4C847A4-E239-40DD-AA8E-0424BFE64CE8":
                    {
                        strReturnNumber = GetSubItemNumber(strSubItemNumber, out strItemParent);
                        // An empty last segment returns with nothing written; the method has no
                        // return value to report it.
                        if (strReturnNumber == "")
                        {
                            return;
                        }

                        if (strItemParent != "")
                        {
                            HRBaseItem baseItem = new HRBaseItem(strItemParent, fitemClassID);
                            strItemParentID = "'" + baseItem.ItemID + "'";
                            intItemLevel = baseItem.FLevel + 1;
                            intParentIsDetail = baseItem.FDetail;
                        }
                        else
                        {
                            strItemParentID = "null";
                            intItemLevel = 1;
                            intParentIsDetail = 0;
                        }
                    }
                    break;
                case "14BA6361-D49E-48DB-9468-996922AC36CB":
                    {
                        strReturnNumber = GetSubItemNumber(strSubItemNumber, out strItemParent);
                        if (strReturnNumber == "")
                        {
                            return;
                        }

                        if (strItemParent != "")
                        {
                            HRBaseItem baseItem = new HRBaseItem(strItemParent, fitemClassID);
                            strItemParentID = "'" + baseItem.ItemID + "'";
                            intItemLevel = baseItem.FLevel + 1;
                            intParentIsDetail = baseItem.FDetail;
                        }
                        else
                        {
                            strItemParentID = "null";
                            intItemLevel = 1;
                            intParentIsDetail = 0;
                        }
                    }
                    break;
                default:
                    {
                        // Other classes take the parent from parentId; an empty parentId or the
                        // fixed GUID makes a root at level 1.
                        if (parentId != "" && parentId.ToUpper() != "3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7")
                        {
                            HRBaseItem baseItem = new HRBaseItem(new Guid(parentId));
                            strItemParentID = "'" + parentId + "'";
                            intItemLevel = baseItem.FLevel + 1;
                            intParentIsDetail = baseItem.FDetail;
                            string fnumber = baseItem.FNumber + ".";
                            // number is kept when it already contains the parent's code plus a dot
                            // anywhere in it; otherwise the parent's code is prefixed, so parent
                            // "01" keeps "01.03" but turns "03" into "01.03".
                            if (number.IndexOf(fnumber) != -1)
                            {
                                strItemNumber = number;
                            }
                            else
                            {
                                strItemNumber = baseItem.FNumber + "." + number;
                            }
                        }
                        else
                        {
                            strItemParentID = "'3CA034F3-B99A-4A4D-99E9-9B9B352B6CD7'";
                            intItemLevel = 1;
                            intParentIsDetail = 0;
                            strItemNumber = number;
                        }
                    }
                    break;
            }


            // Rewrites the row's class, code, names, parent, level and remark, and sets FDetail to
            // 1 and FDeleted to 0 on it.
            strSql = @"update [HR_Base_Item] set FItemclassID=?,FNumber=?, [FName]=?,[FName_CHT]=?,[FName_EN]=?,"
                + "[FParentID]=" + strItemParentID + ",[FLevel]=" + intItemLevel
                + ", [FDetail]=1, [FDeleted]=0, [FRemark]=?";

            strSql = strSql + " WHERE FItemID=?";
            // Parameters follow the order of the placeholders, with the row's ID last for the
            // WHERE clause.
            DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                MakeTextParam("FItemclassID", fitemClassID),
                MakeTextParam("FNumber", strItemNumber),
                MakeTextParam("FName", name),
                MakeTextParam("FName_CHT", name),
                MakeTextParam("FName_EN", name),
                MakeTextParam("FRemark", remark),
                MakeTextParam("FItemID", fitemID) });

            //if its parent is detail,update the flag
            if (intItemLevel > 1 && intParentIsDetail == 1)
            {
                // Same parent flag clear as in the static DoCreateItem, keyed by parentId.
                strSql = "UPDATE HR_Base_Item SET FDetail=0 WHERE FItemID=?";
                DbUtils.RunCommand(strSql, new IDbDataParameter[] { MakeTextParam("FItemID", parentId) });
            }
        }
        #endregion

        #region DoDeleteItem
        /// <summary>
        /// 删除
        /// </summary>
        public static void DoDeleteItem(string fitemID)
        {
            // Deletes only the row with this ID; its HR_Base_ItemRef links and rows with codes
            // below it are left as they are, unlike the instance DoDeleteItem.
            String strSql = @"delete [HR_Base_Item]  WHERE FItemID=?";
            DbUtils.RunCommand(strSql, new IDbDataParameter[] { MakeTextParam("FItemID", fitemID) });
        }
        #endregion

        /// <summary>
        /// DoUpdateItem
        /// </summary>
        ///<param name="strItemName">名称</param>
        ///<param name="strItemNumber">代码</param>
        ///<param name="strItemRemark">描述</param>
        private string DoUpdateItem(params object[] list)
        {
            // list holds name, new code and remark in the order UpdateItem passes them.
            string strItemName = list[0].ToString();
            string strItemNumber = list[1].ToString();
            string strItemRemark = list[2].ToString();
            string strSql;
            string strItemID = this.ItemID.ToString();
            string strNewItemNumber = strItemNumber;
            string newParentItemNumber = "";
            string strSubItemNumber = strNewItemNumber;
            // The new code's parent part decides where the item moves; an empty last segment is
            // refused before anything changes.
            string strReturnNumber = GetSubItemNumber(strSubItemNumber, out newParentItemNumber);
            if (strReturnNumber == "")
            {
                return HRResource.GetResource("错误的代码输入！", "009004027493");
            }
            string strItemParentID = "";
            int intItemLevel = 1;

            // Old values come from the loaded fields, so they reflect the row as it was when this
            // instance was read.
            string oldItemNumber = this.FNumber;
            string oldItemClassID = this.FItemClassID;
            string strParentID = this.FItemParentID;
            string oldParentItemNumber = "";
            GetSubItemNumber(oldItemNumber, out oldParentItemNumber);

            int oldItemLevel = this.FLevel;

            // A changed code means a rename or a move and triggers the subtree rewrite; an
            // unchanged code keeps the current parent and level, so only code, names and remark
            // are written.
            if (strNewItemNumber != oldItemNumber)
            {
                // Blocks moving an item under itself or a descendant: with old code "01", both
                // "01.05" (parent "01") and "01.02.03" (parent "01.02") are refused.
                if (newParentItemNumber == oldItemNumber || newParentItemNumber.IndexOf(oldItemNumber + ".") != -1)
                {
                    return HRResource.GetResource("不能把当前节点作为其自身的上级！", "009004027498");
                }
                // With no parent part, strItemParentID stays "" and intItemLevel stays 1, making
                // the item a root.
                if (newParentItemNumber != "")
                {
                    // The new parent must exist in the item's current class, or the lookup
                    // constructor throws.
                    HRBaseItem baseItem = new HRBaseItem(newParentItemNumber, oldItemClassID);
                    Guid parentItemID = baseItem.ItemID;
                    strItemParentID = parentItemID.ToString();
                    intItemLevel = baseItem.FLevel + 1;
                    if (baseItem.FDetail != 0)
                    {
                        // The new parent stops being a leaf at once, before the subtree and this
                        // row are rewritten.
                        strSql = "Update HR_Base_Item Set FDetail=0 Where FItemID = '" + strItemParentID + "'";
                        DbUtils.RunCommand(strSql);
                    }
                }
                
                // Renames the subtree by swapping the leading old code of every descendant code. The WHERE
                // clause matches only codes that start with the old code plus a dot, so the row
                // itself is not touched here; the final UPDATE below writes its own new code. For
                // example, old "01.02" moved to "03.01" turns child "01.02.05" into "03.01.05".
                strSql = "Update HR_Base_Item Set FNumber = ? + SUBSTRING(FNumber, " + (oldItemNumber.Length + 1) + ", 4000)";


                // Descendants shift by the same depth change: moving from level 2 to level 1
                // appends "+ 1 - 2", lowering each by one. The level is at least 1 here, so only
                // the inequality decides.
                if (intItemLevel > 0 && intItemLevel != oldItemLevel)
                {
                    strSql = strSql + " ,FLevel=Flevel + " + intItemLevel + " - " + oldItemLevel;
                }

                // The LIKE pattern is the old code plus ".%", so only rows below the item in the
                // same class are rewritten.
                strSql = strSql + " Where FNumber Like ?  AND FItemClassID = ?";

                DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                    MakeTextParam("NewNumber", strNewItemNumber),
                    MakeTextParam("FNumber", oldItemNumber + ".%"),
                    MakeTextParam("FItemClassID", oldItemClassID) });
            }
            else
            {
                // Unchanged code: the stored parent ID and level are reused, and a parent ID read
                // as "" leads to the null branch below.
                intItemLevel = oldItemLevel;
                strItemParentID = strParentID;
            }

            if (strItemParentID != "")
            {
               
                // A non-empty parent ID is written quoted; the else branch writes FParentID as
                // null. Both write the new code, names, level and remark on this row only.
                strSql = @"UPDATE HR_Base_Item  SET FNumber=?, FName = ?, FName_CHT = ?, FName_EN = ?, FParentID='" + strItemParentID + "', "
                    + "FLevel=" + intItemLevel + ",  FRemark=? WHERE FitemID='" + strItemID + "'";
                
                DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                    MakeTextParam("FNumber", strNewItemNumber),
                    MakeTextParam("FName", strItemName),
                    MakeTextParam("FName_CHT", strItemName),
                    MakeTextParam("FName_EN", strItemName),
                    MakeTextParam("FRemark", strItemRemark) });
            }
            else
            {
               
                strSql = @"UPDATE HR_Base_Item  SET FNumber=?, FName = ?, FName_CHT = ?, FName_EN = ?, FParentID= null , "
                    + "FLevel=" + intItemLevel + ",  FRemark=? WHERE FitemID='" + strItemID + "'";
                DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                    MakeTextParam("FNumber", strNewItemNumber),
                    MakeTextParam("FName", strItemName),
                    MakeTextParam("FName_CHT", strItemName),
                    MakeTextParam("FName_EN", strItemName),
                    MakeTextParam("FRemark", strItemRemark) });
            }

            // Runs after the subtree rewrite so the count sees final codes: if the old parent no
            // longer has any code below it in the class, it becomes a leaf again. When the item
            // stays under the same parent, the count finds it and the flag is left alone.
            if (oldParentItemNumber.Trim() != "" && !IsExistsSubItems(oldParentItemNumber, oldItemClassID))
            {
                // The old parent is addressed by the ID held in the loaded field, not looked up
                // again by code.
                strSql = "Update HR_Base_Item set FDetail = 1 where FItemID = '" + strParentID + "'";
                DbUtils.RunCommand(strSql);
            }
            // The instance fields are not reloaded, so this object still reports the code and
            // level it had before the update.
            return "true";
        }

        #region DoRefItem
        /// <summary>
        /// DoRefItem
        /// </summary>
        /// <param name="list">新对象ID、原对象ID、文件夹ID</param>
        private string DoRefItem(params object[] list)
        {
            // Each element is parsed as a Guid; Guid.Empty for an item ID becomes "" below and
            // picks the case.
            Guid newItemID = new Guid(list[0].ToString());
            Guid oldItemID = new Guid(list[1].ToString());
            Guid itemRefID = new Guid(list[2].ToString());

            string strSql = "";
            string strNewItemID = "";
            string strOldItemID = "";
           
            string strItemRefID = "";


            if (newItemID != Guid.Empty)
            {
                strNewItemID = newItemID.ToString();
            }

            if (oldItemID != Guid.Empty)
            {
                strOldItemID = oldItemID.ToString();
            }

            // Equal old and new IDs, including both empty, return "true" just below without
            // writing.
            strItemRefID = itemRefID.ToString();

            // 相同不处理
            if (strOldItemID == strNewItemID)
                return "true";

            //引用
            if (strOldItemID != "" && strItemRefID != "" && strNewItemID != "")
            {
                // Replace case: the old item's link to the folder is removed before the new one is
                // added, so the folder swaps one item for the other.
                strSql = @"Delete from HR_Base_ItemRef where FitemId='" + strOldItemID + "' And FRefId='" + strItemRefID + "'";
                DbUtils.RunCommand(strSql);

                strSql = @"INSERT INTO HR_Base_ItemRef ([FItemID], [FRefID]) 
                             VALUES('" + strNewItemID + "','" + strItemRefID + "' )";
                DbUtils.RunCommand(strSql);
                return "true";
            }

            if (strOldItemID == "" && strItemRefID != "" && strNewItemID != "")
            {
                // Add case: there is no old item, so only the new link is inserted.
                strSql = @"INSERT INTO HR_Base_ItemRef ([FItemID], [FRefID]) 
                             VALUES('" + strNewItemID + "','" + strItemRefID + "' )";
                DbUtils.RunCommand(strSql);
                return "true";
            }

            if (strOldItemID != "" && strItemRefID != "" && strNewItemID == "")
            {
                // Remove case: there is no new item, so only the old link is deleted.
                strSql = @"Delete from HR_Base_ItemRef where FitemId='" + strOldItemID + "' And FRefId='" + strItemRefID + "'";
                DbUtils.RunCommand(strSql);
                return "true";
            }

            // Returned when none of the three cases above matched.
            return HRResource.GetResource("没有要添加到文件夹的项目！", "009004027495");
        }
        #endregion

        #region DoDeleteItem
        /// <summary>
        /// Delete
        /// </summary>
        private string DoDeleteItem()
        {
            // Items with FIsFixed 1 are refused before any delete.
            if (this.FIsFixed == 1)
            {
                return HRResource.GetResource("系统内置类别不允许删除！", "009004027499");
            }
            string itemNumber = this.FNumber;
            string itemClassID = this.FItemClassID;
            string strItemParentID = this.FItemParentID;

            string parentItemNumber = "";
            GetSubItemNumber(itemNumber, out parentItemNumber);

            string strSql;
            // Link rows go first, while the items they point to still exist for the subquery to
            // find; deleting the items first would leave it nothing to match. The filter covers
            // the code and its descendants, so deleting "01.02" also covers "01.02.05" but not
            // "01.020".
            strSql = @"delete from HR_Base_ItemRef where Fitemid in ( 
                              Select a.FitemID from HR_Base_Item a Where 
                                    (a.Fnumber =? or a.Fnumber like ? ) AND FItemclassID = ?) ";
            DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                MakeTextParam("FNumber", itemNumber),
                MakeTextParam("FNumberLike", itemNumber + ".%"),
                MakeTextParam("FItemclassID", itemClassID) });

            // Removes the item and every descendant in its class in one statement, with the same
            // filter as the link delete.
            strSql = @"delete from HR_Base_Item Where (Fnumber =? or Fnumber like ? ) AND FItemclassID = ?";
            DbUtils.RunCommand(strSql, new IDbDataParameter[] {
                MakeTextParam("FNumber", itemNumber),
                MakeTextParam("FNumberLike", itemNumber + ".%"),
                MakeTextParam("FItemclassID", itemClassID) });


            // If the parent has no remaining code below it in this class, it is marked a leaf
            // again; a root item has no parent part and skips this.
            if (parentItemNumber.Trim() != "" && !IsExistsSubItems(parentItemNumber, itemClassID))
            {
                strSql = "Update HR_Base_Item set FDetail = 1 where FItemID = '" + strItemParentID + "'";
                DbUtils.RunCommand(strSql);
            }

            // Success is the literal "true"; the fixed-item refusal is the only other result.
            return "true";
        }
        #endregion
    }
}
