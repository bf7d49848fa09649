/*
 * Reads and maintains contract categories, which are HR_Base_Item rows of one fixed item class,
 * plus HM_EM_ContractsType_Owners rows that link a category to an employee, position, job or org
 * unit. The query methods build SQL, choose the name column from the current culture (FName, its
 * traditional-Chinese form or its English form), and return DataTables. Hierarchy is matched by
 * FNumber, so a category numbered 01 covers 01, 01.02 and 01.02.05 but not 011. LeafageList and
 * GetContractCategoryList restrict results to categories owned through an employee's positions,
 * jobs or units, plus one fixed item while that item has no owner rows. Create and delete pass a
 * private Do* method and an object array to JobTransaction.RunInTransaction.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Common.Schedule;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.BusinessFacade.BaseSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 合同类别类
    /// </summary>
    public class ContractCategory
    {
        public ContractCategory()
        { }


        /// <summary>
        /// 根据合同ID获得该合同的类别ID
        /// </summary>
        /// <param name="contractID">合同ID</param>
        /// <returns></returns>
        public static Guid GetContractCategoryID(string contractID)
        {
            // Finds the category item that a contract points to through
            // hm_em_contractinfo.categoryid; the contract ID is bound as nvarchar(50).
            string sql = @"select a.FItemID from HR_Base_Item a
	                    join hm_em_contractinfo b on a.FItemID = b.categoryid
	                    where b.ContractID = ?";
            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("ContractID", contractID, 50));
            if (dt.Rows.Count > 0)
            {
                // The first row's FItemID is parsed from its text form; Guid.Empty is returned
                // when the contract has no category.
                return new Guid(dt.Rows[0]["FItemID"].ToString());
            }
            return Guid.Empty;
        }

        /// <summary>
        /// 根据合同ID,客户端语言获得类别ID
        /// </summary>
        /// <param name="contractID">合同ID</param>
        /// <returns></returns>
        public static DataTable GetContractCategoryID(Guid contractID)
        {
            // zh-chs is the default, and it is kept when the culture lookup throws, because that
            // exception is caught and ignored.
            string lan = "zh-chs";
            try
            {
                lan = HRResource.GetCultureInfo().Name.ToLower();
            }
            catch { };
            string fieldLan = "FName";
            // zh-cht selects FName_CHT and en selects FName_EN; any other culture, zh-chs
            // included, keeps FName.
            if (lan == "zh-cht")
            {
                fieldLan = "FName_CHT";
            }
            else if (lan == "en")
            {
                fieldLan = "FName_EN";
            }

            // The chosen column is always aliased FName, so callers read one column name whatever
            // the language.
            string sql = string.Format(@"SELECT a.FItemID AS FID,a.{0} AS FName,a.FNumber FROM HR_Base_Item a
								INNER JOIN hm_em_contractinfo b ON a.FItemID = b.categoryid
								WHERE b.ContractID = ?", fieldLan);

            DataTable dt;
            DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeGuidInParam("ContractID", contractID));
            return dt;
        }

        /// <summary>
        /// 合同管理 类别表取值
        /// </summary>
        /// <returns></returns>
        public static DataTable LeafageList()
        {
            string sqlstr;
            DataTable dt = null;
            // The current web request's user name is used, so this method only works while
            // HttpContext.Current is set.
            string login = HttpContext.Current.User.Identity.Name;
            User User = User.GetUser(login);
            // A user with no linked employee (Owner null) takes the else branch and gets every
            // category of the class without an ownership filter.
            if (User.Owner != null)
            {
                Guid EMID = User.Owner.ID;
                // The inner query collects owned item IDs: owner rows matching the employee, any
                // non-deleted position they hold, that position's job, or the position's unit and
                // its ancestors. Ancestors are found by code prefix: unit 0102 matches units 01
                // and 0102. Only units with statusid 1 count. The outer join then returns each
                // owned category together with its descendants by FNumber. The UNION adds the
                // fixed item only while no owner row references it.
                sqlstr = @"
							select Distinct hbi.FItemID AS ID,hbi.FName AS Name, 
							hbi.FNumber,hmc.CategoryID
							from HR_Base_Item hbi
							left join HM_EM_ContractInfo hmc on hmc.CategoryID=hbi.FItemID 
							join (
							select hi.* from HR_Base_Item hi
							join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID 								
							join 
							(
							select distinct mto.itemID 
							from org_position_employee ope 
							join org_position op on op.id=ope.positionid and op.isdelete=0
							left join org_job oj on oj.id=op.jobid  and oj.isdelete=0 
							left join org_unit ou on ou.id=op.unitid 
							left join org_unit ou1 on ou.code like ou1.code + '%'
							left join HM_EM_ContractsType_Owners mto on mto.OwnerID = ope.EMID or (mto.OwnerID = op.ID) or (mto.OwnerID = oj.ID) or (mto.OwnerID = ou1.ID)
							where   ou.statusid=1 And ope.emid ='" + EMID + @"' ) mto on hi.FItemid=mto.itemid
							Where HR_Base_ItemClass.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB' )  b on (hbi.Fnumber = b.Fnumber or hbi.Fnumber like b.Fnumber + '.%') 
							and hbi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
                           union
                           select Distinct hbi.FItemID AS ID,hbi.FName AS Name, 
							    hbi.FNumber,hmc.CategoryID
								FROM HR_Base_Item hbi
                                     left join HM_EM_ContractInfo hmc on hmc.CategoryID=hbi.FItemID 
                                     WHERE hbi.FItemID = 'FC6B2570-641E-4E97-9F41-CAFCAE3A219A' AND NOT EXISTS(SELECT 1 FROM HM_EM_ContractsType_Owners WHERE Itemid = 'FC6B2570-641E-4E97-9F41-CAFCAE3A219A')
									";


            }
            else
            {

                // Unfiltered list of all items of the class, used when the login has no employee.
                sqlstr = @"SELECT Distinct hbi.FItemID AS ID,hbi.FName AS Name, 
                        hbi.FNumber,hmc.CategoryID
                                    From HR_Base_Item hbi                                    
                                    left join HM_EM_ContractInfo hmc on hmc.CategoryID=hbi.FItemID 
						where hbi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'";
            }

            // Replace changes every occurrence, so both halves of the union get the localized name
            // column.
            if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                sqlstr = sqlstr.Replace("FName AS Name", "FName_Cht as Name");
            }
            else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sqlstr = sqlstr.Replace("FName AS Name", "FName_EN as Name");
            }

            // The ORDER BY is appended to the whole statement. hmc.CategoryID equals the item's
            // own ID when some contract uses it and is null otherwise, so DISTINCT collapses the
            // many contract rows per category, and used categories sort apart from unused ones
            // before FNumber.
            sqlstr = sqlstr + " ORDER BY hmc.CategoryID Desc,hbi.FNumber";
            DbUtils.RunSelectCommand(sqlstr, out dt);

            return dt;

        }


        /// <summary>
        /// 得到父ID下的所有子ID
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public static DataTable GetCategoryList(Guid itemID)
        {
            string sqlstr;
            DataTable dt = null;
            // hi1 is the item with the given ID, and hi is any item in the class whose FNumber
            // equals hi1's or starts with it plus a dot. For parent 02 this returns 02, 02.01 and
            // 02.01.03 but not 021, so the parent itself is included.
            sqlstr = @"SELECT Distinct hi.FItemID AS ID,hi.FName AS Name, 
                        hi.FNumber,hmc.CategoryID
                                    From HR_Base_Item hi                                    
                                    left join HM_EM_ContractInfo hmc on hmc.CategoryID=hi.FItemID
									left join HR_Base_Item hi1 on (hi.Fnumber = hi1.FNumber or hi.FNumber like hi1.FNumber + '.%')  and hi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
                                Where hi1.FitemID='" + itemID.ToString() + "'";

            // Same culture switch as LeafageList, applied to the single select.
            if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                sqlstr = sqlstr.Replace("FName AS Name", "FName_Cht as Name");
            }
            else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                sqlstr = sqlstr.Replace("FName AS Name", "FName_EN as Name");
            }

            sqlstr = sqlstr + " ORDER BY hi.FNumber";
            DbUtils.RunSelectCommand(sqlstr, out dt);

            return dt;
        }

        /// <summary>
        /// 通过ID得到Number字段
        /// </summary>
        /// <param name="FItemID"></param>
        /// <returns></returns>
        public static DataTable GetFNumberByFItemID(string FItemID)
        {

            try
            {

                DataTable dt = null;
                // The ID is wrapped in braces before it is sent as nvarchar(50); a 36-character
                // Guid string becomes 38 characters. The match therefore depends on FItemID
                // comparing equal to that braced text.
                FItemID = "{" + FItemID + "}";
                string sql = "select FNumber from HR_Base_Item where FItemID = ?";

                DbUtils.RunSelectCommand(sql, out dt, DbUtils.MakeNVarCharInParam("FItemID", FItemID.Trim(), 50));
                return dt;
            }
            catch (Exception e)
            {
                // On any exception the message goes to the console and null is returned instead of
                // a table, so callers must check for null.
                Console.WriteLine(e.Message);
                return null;
            }

        }


        /// <summary>
        /// 获取 文件夹列表
        /// </summary>
        /// <param name="fitemClassid"></param>
        /// <param name="emid"></param>
        /// <returns></returns>
        public static DataTable GetContractCategoryList(Guid fitemClassid, Guid emid)
        {
            // With Guid.Empty the join stays empty and no ownership filter applies, so every
            // category of the class is returned along with its descendants.
            string join = "";
            if (emid != Guid.Empty)
            {
                // Same ownership subquery as in LeafageList, with the employee ID written into the
                // text.
                join = @"join 
						    (
						    select distinct mto.itemID 
						    from org_position_employee ope 
						    join org_position op on op.id=ope.positionid and op.isdelete=0
						    left join org_job oj on oj.id=op.jobid  and oj.isdelete=0 
						    left join org_unit ou on ou.id=op.unitid 
						    left join org_unit ou1 on ou.code like ou1.code + '%'
						    left join HM_EM_ContractsType_Owners mto on mto.OwnerID = ope.EMID or (mto.OwnerID = op.ID) or (mto.OwnerID = oj.ID) or (mto.OwnerID = ou1.ID)
						    where   ou.statusid=1 And ope.emid ='" + emid.ToString() + "' ) mto on hi.FItemid=mto.itemid ";

            }
            // As in LeafageList, the fixed item is added by UNION while it has no owner rows. The
            // trailing ORDER BY sorts the combined result by FNumber. Unlike LeafageList, the
            // result carries the hierarchy and status columns of each item.
            string strSql = @"
							  select distinct hbi.FItemID,hbi.FNumber,hbi.FName AS ContractCategoryName,hbi.FParentID,hbi.FLevel,hbi.FDetail,
									hbi.FFullName,hbi.FDeleted,hbi.FRemark,hbi.FIsFixed
								from HR_Base_Item hbi
								join (
								select hi.* from HR_Base_Item hi
								join HR_Base_ItemClass  on HR_Base_ItemClass.FItemClassID=hi.FItemClassID " + join + @" Where HR_Base_ItemClass.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB' )  b on (hbi.Fnumber = b.Fnumber or hbi.Fnumber like b.Fnumber + '.%') 
								and hbi.FItemClassid = '14BA6361-D49E-48DB-9468-996922AC36CB'
                             UNION
                             select distinct hbi.FItemID,hbi.FNumber,hbi.FName AS ContractCategoryName,hbi.FParentID,hbi.FLevel,hbi.FDetail,
									hbi.FFullName,hbi.FDeleted,hbi.FRemark,hbi.FIsFixed
								FROM HR_Base_Item hbi
                                     WHERE hbi.FItemID = 'FC6B2570-641E-4E97-9F41-CAFCAE3A219A' AND NOT EXISTS(SELECT 1 FROM HM_EM_ContractsType_Owners WHERE Itemid = 'FC6B2570-641E-4E97-9F41-CAFCAE3A219A')
								order by hbi.FNumber asc
							";

            // Only the ContractCategoryName alias is localized here.
            if (HRResource.GetCultureInfo().Name.ToLower().Equals("zh-cht"))
            {
                strSql = strSql.Replace("FName AS ContractCategoryName", "FName_Cht as ContractCategoryName");
            }
            else if (HRResource.GetCultureInfo().Name.ToLower().Equals("en"))
            {
                strSql = strSql.Replace("FName AS ContractCategoryName", "FName_EN as ContractCategoryName");
            }

            DataTable dt = new DataTable();
            DbUtils.RunSelectCommand(strSql, out dt, DbUtils.MakeGuidInParam("", emid), DbUtils.MakeGuidInParam("FItemClassid", fitemClassid), DbUtils.MakeGuidInParam("", fitemClassid));
            return dt;
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <returns></returns>
        public static string CreateFolder(string name, string number, string remark, Guid fItemClassID, Guid ownerID, string ownerType)
        {
            // A throwaway instance is created only so that the private DoCreateFolder can be bound
            // as the delegate.
            ContractCategory object1 = new ContractCategory();
            RunInTransactionWithParamsReturnString toInvoke = new RunInTransactionWithParamsReturnString(object1.DoCreateFolder);
            JobTransaction objTran = new JobTransaction();

            // Arguments are packed in the order DoCreateFolder reads them by index, 0 to 5, so
            // both sides must change together.
            return objTran.RunInTransaction(toInvoke, new object[] { name, number, remark, fItemClassID, ownerID, ownerType });


        }

        /// <summary>
        /// 修改文件夹
        /// </summary>
        /// <returns></returns>
        public static string UpdateFolder(Guid itemID, string name, string number, string remark)
        {
            // Updating goes straight to HRBaseItem without RunInTransaction and returns
            // UpdateItem's string.
            HRBaseItem object1 = new HRBaseItem(itemID);
            return object1.UpdateItem(name, number, remark);
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public static string DeleteFolder(Guid itemID)
        {
            ContractCategory object1 = new ContractCategory();
            RunInTransactionWithParamsReturnString toInvoke = new RunInTransactionWithParamsReturnString(object1.DoDeleteFolder);
            JobTransaction objTran = new JobTransaction();

            // The item ID is the only element, read back as list[0] by DoDeleteFolder.
            return objTran.RunInTransaction(toInvoke, new object[] { itemID });
        }

        private string DoDeleteFolder(params object[] list)
        {
            // Parsing through ToString accepts either a Guid or its string form in the array.
            Guid itemID = new Guid(list[0].ToString());
            HRBaseItem object1 = new HRBaseItem(itemID);

            string fnumber = object1.FNumber;

            // Owner rows are removed before the item itself, both within the same RunInTransaction
            // call.
            DeleteOwnerID(itemID);

            return object1.DeleteItem();
        }

        private string DoCreateFolder(params object[] list)
        {
            string name = list[0].ToString();
            string number = list[1].ToString();
            string remark = list[2].ToString();
            Guid fItemClassID = new Guid(list[3].ToString());
            Guid ownerID = new Guid(list[4].ToString());
            string ownerType = list[5].ToString();



            // CreateItem returns a string. When it parses as a Guid, an owner row is inserted for
            // the new item. An exception from the parse or the insert is caught. Every path
            // returns CreateItem's string unchanged.
            string f = HRBaseItem.CreateItem(name, number, remark, fItemClassID);
            try
            {
                Guid fItemID = new Guid(f);
                InsertOwnerID(fItemID, ownerID, ownerType);
            }
            catch
            {
                return f;
            }
            return f;
        }

        /// <summary>
        /// 插入类别-岗位-员工对应数据
        /// </summary>
        private void InsertOwnerID(Guid fItemID, Guid ownerID, string ownerType)
        {
            string sql = string.Empty;
            sql = @"Insert Into HM_EM_ContractsType_Owners(ID,ItemID,OwnerID,OwnerType)
							Values(?,?,?,?)";

            // Each owner row gets a new random ID. The four values bind positionally to the
            // placeholders in column order, with ownerType as nvarchar(50).
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", Guid.NewGuid()), DbUtils.MakeGuidInParam("", fItemID), DbUtils.MakeGuidInParam("", ownerID), DbUtils.MakeNVarCharInParam("", ownerType, 50));
        }

        /// <summary>
        /// 删除类别-岗位-员工中对应的数据
        /// </summary>
        private void DeleteOwnerID(Guid fItemID)
        {
            string sql = string.Empty;
            sql = @"
						Delete From HM_EM_ContractsType_Owners where ItemID = ?
						";

            // Removes every owner row of the item, whatever its owner type.
            DbUtils.RunCommand(sql, DbUtils.MakeGuidInParam("", fItemID));
        }
    }
}
