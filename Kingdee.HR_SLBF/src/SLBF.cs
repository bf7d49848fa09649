using System;

namespace Kingdee.HR_SLBF
{
    /// <summary>
    /// 薪酬业务外观入口：按类型取薪酬业务对象。
    /// </summary>
    public class SLBF
    {
        private static SLBF _instance;

        public SLBF()
        {
        }

        /// <summary>
        /// 共享实例
        /// </summary>
        public static SLBF Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SLBF();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 取指定类型的薪酬业务对象。每次调用得到新的对象：页面在其上设置的属性（FVersionID 等）只属于本次调用。
        /// </summary>
        /// <param name="type">实现 ISLBFObject 的业务类，如 typeof(SalaryItem)</param>
        public ISLBFObject GetTypeObject(Type type)
        {
            return (ISLBFObject)Activator.CreateInstance(type);
        }
    }
}
