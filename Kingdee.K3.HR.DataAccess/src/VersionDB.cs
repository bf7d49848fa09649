/*
 * Reports whether the database service pack stored in t_SystemProfile matches a given version. It
 * runs a single scalar query and needs no instance.
 */
using System;
using Kingdee.K3.HR.ServerCommon.Data;


namespace Kingdee.K3.HR.DataAccess
{
    /// <summary>
    /// 数据库版本数据访问类
    /// </summary>
    public class VersionDB
    {
        /// <summary>
        /// 检查是否是当前版本
        /// </summary>
        /// <param name="maxVer">主版本</param>
        /// <param name="midVer">次版本</param>
        /// <param name="minVer">修订版本</param>
        /// <returns>是否是正确的补丁版本</returns>
        public static bool IsCurrentVersion(string maxVer, string midVer, string minVer)
        {
            bool result = false;

            string sql = @"Select FValue From t_SystemProfile Where FCategory='Base' And FKey ='ServicePack'";

            object servicePack = DbUtils.ExecuteScalar(sql);

            // If no row is found, result stays false.
            if (servicePack != null)
            {
                string[] arrayVersion = servicePack.ToString().Split('.');
                if (arrayVersion[0].Trim() == maxVer && arrayVersion[1].Trim() == midVer && arrayVersion[3].Trim() == minVer)
                {
                    result = true;
                }
            }

            return result;
        }


    }
}
