using System;

namespace Kingdee.K3.HR.Common
{
    /// <summary>
    /// 权限对象类型；Null 表示没有设置，校验时一律无权限
    /// </summary>
    public enum ObjectType
    {
        Null = 0
    }

    /// <summary>
    /// 窗体的权限设置：打开窗体前按对象类型、对象ID、掩码及Web菜单校验
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class AuthenticationAttribute : Attribute
    {
        public AuthenticationAttribute(ObjectType objectType, int objectID, int accessMask)
        {
            ObjectType = objectType;
            ObjectID = objectID;
            AccessMask = accessMask;
        }

        public ObjectType ObjectType { get; set; }
        public int ObjectID { get; set; }
        public int AccessMask { get; set; }

        /// <summary>Web菜单ID(Guid 串)；空时不校验</summary>
        public string PermissionMenu { get; set; }

        public Guid PermissionMenuID
        {
            get { return string.IsNullOrEmpty(PermissionMenu) ? Guid.Empty : new Guid(PermissionMenu); }
        }
    }
}
