/*
 * Wraps one organizational framework, identified by a Guid, for the business layer. Reads go
 * through a FrameworkDB instance created in the constructor, while create, drop, quash, update,
 * existence checks and listing go straight to static FrameworkDB methods. The instance Drop and
 * Quash refuse a built-in framework before touching data, but the static Drop(Guid) and Update
 * calls pass through without that check. Quash first deletes the menu permission tied to the
 * framework's name and every row that points at it, then quashes the framework itself.
 */
using System;
using System.Data;

using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Utils;
using Kingdee.ERP.HRMS.Data;
using DataAccessExcepiton = Kingdee.ERP.HRMS.DataAccess.DataAccessExcepiton;
using Kingdee.ERP.HRMS.DataAccess.HumanSystemDB;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    public class Framework
    {
        // 构造函数，指定要返回的架构
        public Framework(Guid id)
        {
            // Name, Built_In and RootUnit all read through this FrameworkDB, so every property but
            // ID depends on it having been created here.
            m_id = id;
            m_fwdb = new FrameworkDB(id);
        }

        public static Framework GetFramework(Guid id)
        {
            return new Framework(id);
        }

        // 属性 - ID
        public Guid ID
        {
            get
            {
                return m_id;
            }
        }

        // 属性 - 名字
        public string Name
        {
            get
            {
                return m_fwdb.Name;
            }
        }

        // 属性 - 是否为内置架构
        public string Built_In
        {
            get
            {
                // Returns localized yes/no display text, not a bool; code that needs the actual
                // flag reads m_fwdb.Built_In, as Drop and Quash do.
                if (m_fwdb.Built_In == false)
                    return HRResource.GetResource("否" , "009004025588");
                else
                    return HRResource.GetResource("是" , "009004025587");
            }
        }

        // 属性 - 根单位
        public OrganizationalUnit RootUnit
        {
            get
            {
                Guid unitId = m_fwdb.RootUnitID;
                // An empty root unit id means the framework has no root unit, so null is returned
                // instead of looking one up.
                if (unitId == Guid.Empty)
                {
                    return null;
                }
                else
                {
                    return OrganizationalUnit.GetOrganizationalUnit(unitId);
                }
            }
        }

        // 策略 - 创建架构
        public static Guid Create(string name)
        {
            Guid id = FrameworkDB.Create(name);
            return id;
        }

        // 策略 - 删除架构
        public static void Drop(Guid id)
        {
            FrameworkDB.Drop(id);
        }

        public void Drop()
        {
            // A built-in framework is rejected with a localized message, and nothing is deleted.
            if (m_fwdb.Built_In)
            {
                throw new Exception(HRResource.GetResource("内置架构不能删除！", "009004027302"));
            }
            else
            {
                FrameworkDB.Drop(m_id);
            }
        }

        /// <summary>
        /// Deletes a permission by name together with its role links, fixed position ranges and
        /// custom position rights. The three link tables are cleared first because each of their
        /// deletes finds RightIDs through a subquery on HRMS_Permissions by name; deleting the
        /// permission row first would leave those rows with nothing to match.
        /// </summary>
        private void DropPermission(string permissionName)
        {
            string sSqlFixRightRange = "";
            DbUpdate dataAccessDb = new DbUpdate();

            // 删除角色权限关系中间表
            sSqlFixRightRange = @"
					DELETE FROM HRMS_RightGroup_Right 
						WHERE RightID IN  
										(
											SELECT ID 
												FROM HRMS_Permissions 
													WHERE name = ?
										)";
            // The name is bound to the positional '?' as an nvarchar parameter of length 50, and
            // each of the four statements binds it again.
            dataAccessDb.RunCommand(sSqlFixRightRange, DbUtils.MakeNVarCharInParam("PermissionName", permissionName, 50));


            // 删除固定权限设置对应的数据
            sSqlFixRightRange = @"
				DELETE FROM HRMS_PositionRight_Range 
					WHERE RightID in (
										SELECT ID 
											FROM HRMS_Permissions 
												WHERE name = ?
								)
					";
            dataAccessDb.RunCommand(sSqlFixRightRange, DbUtils.MakeNVarCharInParam("PermissionName", permissionName, 50));

            // 删除职位自定义权限
            sSqlFixRightRange = @"DELETE FROM HRMS_PositionRight WHERE 
							RightID in (
										SELECT ID 
											FROM HRMS_Permissions 
												WHERE name = ?
									)";
            dataAccessDb.RunCommand(sSqlFixRightRange, DbUtils.MakeNVarCharInParam("PermissionName", permissionName, 50));

            // 删除权限
            sSqlFixRightRange = @"DELETE FROM HRMS_Permissions 
							WHERE name = ?
									";
            dataAccessDb.RunCommand(sSqlFixRightRange, DbUtils.MakeNVarCharInParam("PermissionName", permissionName, 50));
        }

        // 策略 - 废弃架构
        public void Quash()
        {
            if (m_fwdb.Built_In)
            {
                throw new Exception(HRResource.GetResource("内置架构不能删除！", "009004027302"));
            }
            else
            {
                // The permission name is the localized menu prefix followed by the trimmed
                // framework name, so a framework named " Sales " maps to prefix + "Sales".
                string permissionname = HRResource.GetResource("二级菜单-" , "009004027303") + this.Name.Trim();

                //删除功能权限，加入平台需求功能权限控制
                DropPermission(permissionname);
                // Runs only after the permission cleanup, so a failure there leaves the framework
                // unquashed.
                FrameworkDB.Quash(m_id);
            }
        }

        // 策略 - 更新架构 
        public static void Update(Guid id, string name)
        {
            FrameworkDB.Update(id, name);
        }

        // 策略 - 更新架构 
        public void Update(string name)
        {
            FrameworkDB.Update(m_id, name);
        }

        // 策略 - 架构是否已存在
        public static bool Exists(Guid id)
        {
            return FrameworkDB.Exists(id);
        }

        // 策略 - 返回所有架构
        public static FrameworkCollection List()
        {
            // Every framework row is wrapped in a FrameworkCollection; the filtering is left to
            // FrameworkDB.List.
            DataTable dt = FrameworkDB.List();
            return new FrameworkCollection(dt);
        }

        // 属性 - 返回所有自定义架构
        /// <summary>
        /// 返回所有自定义架构
        /// </summary>
        public static FrameworkCollection UserDefinedFrameworks
        {
            get
            {
                // A new FrameworkDBInfo is created and queried on each read of this property, so
                // nothing is cached between calls.
                FrameworkDBInfo db = new FrameworkDBInfo();
                DataTable dt = db.ListUserDefined();
                return new FrameworkCollection(dt);
            }
        }

        // 属性 - 基础架构
        /// <summary>
        /// 基础架构
        /// </summary>
        public static Framework BaseFramework
        {
            get
            {
                // Each read builds a new Framework around this fixed id, which also constructs a
                // new FrameworkDB.
                return new Framework(new Guid("{EFD9DE08-DF92-48C9-9AD4-ADFDBF66AF2B}"));
            }
        }

        // 属性 - 工作小组架构
        /// <summary>
        /// 工作小组架构
        /// </summary>
        public static Framework TeamFramework
        {
            get
            {
                return new Framework(new Guid("{0B03A697-36DC-4CE7-9508-C33531065E02}"));
            }
        }

        // 方法 - 获取组织单元集合
        public DataTable GetAllUnit()
        {
            // Returns the raw DataTable from FrameworkDB for this framework's id, without wrapping
            // the rows in unit objects.
            return FrameworkDB.GetAllUnit(this.m_id);
        }

        private Guid m_id;
        private FrameworkDB m_fwdb;

        public static bool getPayrollUsingResult()
        {
            return FrameworkDB.getPayrollUsingResult();
        }
    }
}
