#region ﻿using 

using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.Data.Specialized;
using Kingdee.ERP.HRMS.Common;

using BOSFrame = Kingdee.ERP.HRMS.SystemFrameworks;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

#endregion

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 附件
    /// </summary>
    public class Accessory
    {
        //实体属性变量
        private Guid id;
        private AccessoryCategory contractCategory;
        
        public readonly Guid CategoryID;
        private DateTime createDate;
        private string contentType;
        private string name;
        private string filename;
        /// <summary>
        /// 构造空实体
        /// </summary>
        public Accessory()
        {
        }
        /// <summary>
        ///  根据DataRow 构造实体对象
        /// </summary>
        /// <param name="dataRow"></param>
        public Accessory(DataRow dataRow)
        {
            DbUtils.GetValue(dataRow,"ID",out id);
            DbUtils.GetValue(dataRow, "ContentType", out contentType);
            DbUtils.GetValue(dataRow, "Name", out  name);
            DbUtils.GetValue(dataRow, "CategoryID", out  CategoryID);
            DbUtils.GetValue(dataRow, "CreateDate", out createDate );
            DbUtils.GetValue(dataRow, "Filename", out filename);
        }
        public Guid ID { get { return id; } }

        public string Filename { get { return filename; } }

        public DateTime CreateDate { get { return createDate; } }

        public byte[] Content { get { return AccessoryDB.GetContent(id); } }
        public string ContentType { get { return contentType; } }
        public string Name { get { return name; } }

        public AccessoryCategory Category
        {
            get
            {
                if (contractCategory == null)
                {
                    contractCategory = AccessoryCategory.GetInstance(CategoryID);
                }
                return contractCategory;
            }
        }

        /// <summary>
        /// 根据Id构造一个实例
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Accessory GetInstance(Guid id)
        {
            DataRow dr = AccessoryDB.GetData(id);
            if (dr != null)
                return new Accessory(dr);
            return null;
        }

        /// <summary>
        /// 根据Id构造一个实例
        /// </summary>
        /// <param name="id">实体标识</param>
        /// <param name="connectString">数据库连接字符串</param>		
        /// <returns></returns>
        public static Accessory GetInstance(Guid id, string connectString)
        {
            DataRow dr = AccessoryDB.GetData(id, connectString);
            if (dr != null)
                return new Accessory(dr);
            return null;
        }

        /// <summary>
        /// 根据附件ID,以及数据库连接字符串,返回附件内容
        /// </summary>
        /// <param name="accessoryId">附件ID</param>
        /// <param name="connectString">数据库连接字符串</param>		
        /// <returns></returns>
        public static byte[] GetContent(Guid accessoryId, string connectString)
        {
            return AccessoryDB.GetContent(accessoryId, connectString);
        }

        /// <summary>
        /// 检查是否已经存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool Exists(string name)
        {
            return AccessoryDB.Exists(name);
        }

        /// <summary>
        /// 检查是否已经存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Exists(Guid id)
        {
            return AccessoryDB.Exists(id);
        }
        /// <summary>
        /// 获取企业员工照片文件名
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        public static string GetPhotoFileName(Guid empid)
        {
            string sql = @"SELECT FileName
						FROM HM_EM_Photos where EM_ID= ? ";
			
			object photoFileName = new DbInfo().RunScalarCommand(sql, 
							DbUtils.MakeGuidInParam("ID",empid));

			return  DbUtils.GetStringValue(photoFileName);
        }
        /// <summary>
        /// 获取企业员工照片内容
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        public static byte[] GetPhotoContent(Guid empid)
        {
            string sql = @"SELECT Content
						FROM HM_EM_Photos where EM_ID= ? ";
			
			object photoContent = new DbInfo().RunScalarCommand(sql, 
							DbUtils.MakeGuidInParam("ID",empid));

			return  DbUtils.GetBinaryValue(photoContent);
        }
        /// <summary>
        /// 获取企业员工附件类型
        /// </summary>
        /// <param name="empid"></param>
        /// <returns></returns>
        public static string GetPhotoContentType(Guid empid)
        {
            string sql = @"SELECT ContentType
						FROM HM_EM_Photos where EM_ID= ? ";

            object photoContentType = new DbInfo().RunScalarCommand(sql,
                            DbUtils.MakeGuidInParam("ID", empid));

            return DbUtils.GetStringValue(photoContentType);
        }

        public static Guid Create(string name, Guid categoryID, string contentType, byte[] content,
            string filename, DateTime  createDate)
        {
            if (AccessoryDB.Exists(name))
                throw new ArgumentException(HRResource.GetResource("文件名称已经存在!", "009004052240"));
			return AccessoryDB.Create(name, categoryID, contentType, content, filename,createDate);
        }

        public static Guid CreatePhoto(Guid empid, string contentType, byte[] content,DateTime createDate,string fileName)
        {
                return AccessoryDB.CreatePhoto(empid, contentType, content, createDate, fileName);
        }

        //更新照片
        public static Guid UpdatePhoto(Guid empid, string contentType, byte[] content, DateTime createDate, string fileName)
        {

            return AccessoryDB.UpdatePhoto(empid, contentType, content, createDate, fileName);
        }

        public static void Drop(Guid id)
        {
            AccessoryDB.Drop(id);
        }

        public static void Drop(Guid id, string tableSysName)
        {
            AccessoryDB.Drop(id, tableSysName);
        }

        public void Drop()
        {
            AccessoryDB.Drop(id);
        }

        #region 更新

        public static void Update(Guid accessoryId, string name, Guid categoryID)
        {
            Accessory acc = Accessory.GetInstance(accessoryId);
            if (acc.name != name && AccessoryDB.Exists(name))
                throw new ArgumentException(HRResource.GetResource("文件名称已经存在!", "009004052240"));

            AccessoryDB.Update(accessoryId, name, categoryID);
        }

        public static void Update(Guid accessoryId, string name, Guid categoryID, string contentType, byte[] content)
        {
            Accessory acc = Accessory.GetInstance(accessoryId);
            if (acc.name != name && AccessoryDB.Exists(name))
                throw new ArgumentException(HRResource.GetResource("文件名称已经存在!", "009004052240"));

            AccessoryDB.Update(accessoryId, name, categoryID, contentType, content);
        }

        public static void Update(Guid accessoryId, string name, Guid categoryID, string contentType, string filename, byte[] content)
        {
            Accessory acc = Accessory.GetInstance(accessoryId);
            if (acc.name != name && AccessoryDB.Exists(name))
                throw new ArgumentException(HRResource.GetResource("文件名称已经存在!", "009004052240"));

            AccessoryDB.Update(accessoryId, name, categoryID, contentType, filename, content);
        }

        public void Update(string name, Guid categoryID)
        {
            if (this.name != name && AccessoryDB.Exists(name))
                throw new ArgumentException(HRResource.GetResource("文件名称已经存在!", "009004052240"));

            AccessoryDB.Update(id, name, categoryID);
        }

        public void Update(string name, Guid categoryID, string contentType, byte[] content)
        {
            if (this.name != name && AccessoryDB.Exists(name))
                throw new ArgumentException(HRResource.GetResource("文件名称已经存在!", "009004052240"));

            AccessoryDB.Update(id, name, categoryID, contentType, content);
        }
        #endregion

        public static AccessoryCollection List()
        {
            DataTable dt = AccessoryDB.List();
            return new AccessoryCollection(dt);
        }
        /// <summary>
        /// 获取所有记录数据
        /// </summary>
        public static DataTable GetSearchAccessories(string keyword)
        {
            DataTable dt = AccessoryDB.GetSearchAccessories(keyword);
            return dt ;
        }
        /// <summary>
        /// 获取所有记录数据
        /// </summary>
        public static AccessoryCollection GetSearchAccessoryCollection(string keyword)
        {
            DataTable dt = AccessoryDB.GetSearchAccessories(keyword);
            return new AccessoryCollection(dt);
        }
        public static AccessoryCollection List(System.Guid categoryId)
        {
            DataTable dt = AccessoryDB.List(categoryId);
            return new AccessoryCollection(dt);
        }
    }
}
