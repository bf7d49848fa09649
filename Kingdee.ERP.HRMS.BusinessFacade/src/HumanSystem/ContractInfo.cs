/*
 * Wraps one contract template record as a read-only object and offers static operations that hand
 * storage to ContractNameDB. GetInstance loads a DataRow and returns null when none is found. The
 * constructor copies the row's columns into fields, while the template bytes are fetched only when
 * Template is first read. Create and both Update overloads reject a duplicate name before writing,
 * and Drop refuses to delete a contract that rows in HM_EM_Contracts still reference. The
 * remaining static methods pass straight through to ContractNameDB queries.
 */
using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    using DataAccess.HumanSystemDB;
    /// <summary>
    /// Summary description for Contract.
    /// </summary>
    public class ContractInfo
    {
        private Guid id;
        private Guid categoryID;
        private int expiration;
        private string contentType;
        /// <summary>
        /// Template bytes; the constructor leaves this null and the Template getter fills it on
        /// demand.
        /// </summary>
        private byte[] template;
        private string remark;
        private string name;

        /// <summary>
        /// Leaves every field at its default, so outside callers build instances from a DataRow,
        /// either directly or through GetInstance.
        /// </summary>
        protected ContractInfo()
        {
        }
        /// <summary>
        /// 初始化实例
        /// </summary>
        /// <param name="dataRow"></param>
        public ContractInfo(DataRow dataRow)
        {
            // Each call reads one named column into the matching field through an out parameter;
            // the template column is not read here, and Template loads it separately.
            Data.DbUtils.GetValue(dataRow,"ContractID", out id);
            Data.DbUtils.GetValue(dataRow,"CategoryID", out categoryID);
            Data.DbUtils.GetValue(dataRow,"ContentType", out contentType);
            Data.DbUtils.GetValue(dataRow,"Remark", out remark);
            Data.DbUtils.GetValue(dataRow,"Name", out name);
            Data.DbUtils.GetValue(dataRow,"Expiration", out expiration);
        }
        
        public Guid ID
        {
            get
            {
                return id;
            }
        }
        /// <summary>
        /// 合同类型
        /// </summary>
        public Guid CategoryID
        {
            get { return categoryID; }
        }

        /// <summary>
        /// 预警设置
        /// </summary>
        public int Expiration
        {
            get { return expiration; }
        }
        /// <summary>
        /// 打印内容的文件格式
        /// </summary>
        public string ContentType
        {
            get { return contentType; }
        }
        /// <summary>
        /// 打印模板
        /// </summary>
        public byte[] Template
        {
            get
            {
                // On the first read the bytes are fetched by contract id and cached in the field;
                // an empty id returns null without querying. A null result from ContractNameDB is
                // not cached, so a later read queries again.
                if (template == null)
                {
                    if (id != Guid.Empty)
                    {
                        template = ContractNameDB.GetTemplate(this.id);
                    }
                    else
                    {
                        return null;
                    }
                }
                return template;
            }
        }
        /// <summary>
        /// 合同名称
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
        }

        //根据合同contractid获取实例
        public static ContractInfo GetInstance(Guid id)
        {
            // Returns null rather than throwing when ContractNameDB finds no row for the id.
            DataRow data = ContractNameDB.GetData(id);
            if (data != null)
            {
                return new ContractInfo(data);
            }
            else
                return null;
        }
        //根据合同contractid获取实例,根据合同的数据库连接字符串连接数据库
        public static ContractInfo GetInstance(Guid id,string connectString)
        {
            // Same as the one-argument overload but reads from the database named by
            // connectString; the returned instance's Template getter still calls the one-argument
            // ContractNameDB.GetTemplate, whereas GetTemplate(id, connectString) below reads from
            // the same connection.
            DataRow data = ContractNameDB.GetData(id,connectString);
            if (data != null)
            {
                return new ContractInfo(data);
            }
            else
                return null;
        }
        /// <summary>
        /// 获取contractid 所对应的合同基数信息
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connectString"></param>
        /// <returns></returns>
        public static byte[] GetTemplate(Guid id,string connectString)
        {
            return ContractNameDB.GetTemplate(id,connectString);
        }
        /// <summary>
        /// 查询合同是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Exists(Guid id)
        {
            return ContractNameDB.Exists(id);
        }
        /// <summary>
        /// 根据员工姓名获取模板
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DataTable GetContractInfo(string name)
        {
            return ContractNameDB.GetContractInfo(name);
        }
        /// <summary>
        /// 查询合同名称是否已存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool Exists(string name)
        {
            return ContractNameDB.Exists(name);
        }
        /// <summary>
        /// 合同模板
        /// </summary>
        /// <param name="id"></param>
        public static void Drop(Guid id)
        {
            //判断是否已经被引用
            string sql = "SELECT count(*) FROM HM_EM_Contracts where ContractID = ?";
            // The parameter is passed with an empty name and binds by position to the ?
            // placeholder, and the scalar is cast directly to int. Any count above zero, such as
            // one employee contract row, throws a localized ApplicationException and
            // ContractNameDB.Drop is never reached.
            int referenceCount=(int)Data.DbUtils.RunScalarCommand(sql, Data.DbUtils.MakeGuidInParam(string.Empty, id));
            if(referenceCount>0)
                throw new ApplicationException(Common.HRResource.GetResource("此合同已经被员工引用,不能删除!", "009004049940")); 

            ContractNameDB db=new ContractNameDB();
            db.Drop(id);
        }

        /// <summary>
        /// 创建合同
        /// </summary>
        /// <param name="name">合同名称</param>
        /// <param name="categoryID">合同类别ID</param>
        /// <param name="expiration">预警设定</param>
        /// <param name="contentType">内容打印文件格式</param>
        /// <param name="template">模板数据</param>
        /// <param name="remark">备注</param>
        public static void Create(string name, Guid categoryID, int expiration, string contentType, byte[] template, string remark)
        {
            // Name uniqueness is checked first; a match throws ArgumentException with the
            // localized duplicate-name message and nothing is written.
            if (ContractNameDB.Exists(name))
            {
                throw new ArgumentException(Common.HRResource.GetResource("输入的合同名称重复!", "009004049941"));
            }
            ContractNameDB db = new ContractNameDB();
            db.Create(name, categoryID, expiration, contentType, template, remark);
        }
        public static void Update(Guid contractID,string name, Guid categoryID, int expiration, string contentType, byte[] template, string remark)
        {
            // Exists receives both the contract's own id and the new name; a true result is
            // reported as a duplicate name and stops the update before ContractNameDB is written.
            if (ContractNameDB.Exists(contractID, name))
            {
                throw new ArgumentException(Common.HRResource.GetResource("输入的合同名称重复!", "009004049941"));
            }
            ContractNameDB db = new ContractNameDB();
            db.Update(contractID,name, categoryID, expiration, contentType, template, remark);
        }
        /// <summary>
        /// Overload without contentType and template: after the same duplicate-name check it passes
        /// only name, category, expiration and remark to ContractNameDB.Update.
        /// </summary>
        public static void Update(Guid contractID, string name, Guid categoryID, int expiration, string remark)
        {
            if (ContractNameDB.Exists(contractID, name))
            {
                throw new ArgumentException(Common.HRResource.GetResource("输入的合同名称重复!", "009004049941"));
            }
            ContractNameDB db = new ContractNameDB();
            db.Update(contractID, name, categoryID, expiration,remark);
        }
        /// <summary>
        /// 将某一些单位中的合同设置为劳动合同，供报表统计需求使用
        /// </summary>
        public static void SetToEmploymentContract(System.Collections.ArrayList contractIds, bool isEmploymentContract,string [] permissionCodes)
        {
            ContractNameDB.SetToEmploymentContract(contractIds, isEmploymentContract,permissionCodes);
        }
        public static DataTable ListByFNumber(string itemNumber)
        {
            return ContractNameDB.ListByFNumber(itemNumber);
        }
        public static DataTable ListByEmpID(Guid emid)
        {
            return ContractNameDB.ListByEmpID(emid);
        }
        public static DataTable List(Guid itemID)
        {
            return ContractNameDB.List(itemID);
        }
    }
}
