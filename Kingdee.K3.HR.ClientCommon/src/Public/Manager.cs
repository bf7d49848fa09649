/*
 * FormManager manages MDI children by reflection: it finds an open child of an exact type to
 * activate or close it, and it constructs a form type from arguments and shows it inside the MDI
 * parent. AsyncMessageList is an untyped CollectionBase list whose Add and LeaveLastOne raise
 * CountChangedHandler once for each call that changes the count. Listeners see one event per
 * operation, not one per item removed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Kingdee.K3.HR.Common.ExceptionHandle;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 窗体管理器
    /// </summary>
    public class FormManager
    {
        /// <summary>
        /// 在Mdi子窗口中查找已经打开的窗体，如果找到激活并返回true，否则返回false
        /// </summary>
        /// <param name="mdiParent"></param>
        /// <param name="type"></param>
        /// <param name="activateForm"></param>
        /// <returns></returns>
        public static bool FindInOpennedForm(Form mdiParent, Type type, bool activateForm)
        {
            foreach (Form form in mdiParent.MdiChildren)
            {
                // Exact type equality is used, so an open form of a derived type does not match.
                if (form.GetType().Equals(type))
                {
                    if (activateForm)
                    {
                        // The parent is activated before the child so that focus ends on the child
                        // inside the window brought forward.
                        form.MdiParent.Activate();
                        form.Activate();
                        return true;
                    }
                    else
                    {
                        // 从子窗口列表中寻找窗体并关闭
                        form.Close();
                        // With activateForm false, only the first matching form is closed and the
                        // method still returns false.
                        break;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 将一个窗体新建在mid窗体上
        /// </summary>
        /// <param name="formType">需要创建窗体的类型</param>
        /// <param name="args">参数列表</param>
        public static void CreateNewControl(Form mdiParent, Type formType, object[] args)
        {
            object target;
            try
            {
                // A constructor that throws arrives wrapped, with the real error as
                // InnerException.
                target = Activator.CreateInstance(formType, args);
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    // The inner constructor exception's message is rethrown as a
                    // SecurityException. A failure with no inner exception, such as no constructor
                    // matching args, is rethrown as is.
                    throw new SecurityException(ex.InnerException.Message);
                }
                else
                {
                    throw ex;
                }
            }
            // An instance that is not a Form is created and then dropped without being shown.
            if (target is Form)
            {
                Form form = target as Form;
                form.MdiParent = mdiParent;
                form.Show();
                form.MdiParent.Activate();
                form.Activate();
            }
        }
    }

    /// <summary>
    /// 封装消息类
    /// </summary>
    public class AsyncMessageList : CollectionBase
    {
        /// <summary>
        /// 定义回调事件
        /// </summary>
        public event EventHandler CountChangedHandler;

        /// <summary>
        /// 按索引访问消息
        /// </summary>
        public object this[int index]
        {
            get { return this.List[index]; }
            // Replacing an item through the indexer raises no count event, since the count does
            // not change.
            set { this.List[index] = value; }
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="obj"></param>
        public void Add(object obj)
        {
            this.List.Add(obj);

            //执行回调函数
            if (CountChangedHandler != null)
            {
                CountChangedHandler(this, EventArgs.Empty);
            }
        }
        public void LeaveLastOne()
        {
            // Example: [a, b, c] has its front items removed until [c] remains, and one event is
            // raised. A list of zero or one item is left as is, with no event.
            if (this.List.Count > 1)
            {
                while (this.List.Count > 1)
                {
                    this.List.RemoveAt(0);
                }

                if (CountChangedHandler != null)
                {
                    CountChangedHandler(this, EventArgs.Empty);
                }
            }
        }
        public void RemoveAll()
        {
            // Items are removed from the front until the list is empty; no CountChangedHandler is
            // raised here.
            if (this.List.Count > 0)
            {
                while (this.List.Count > 0)
                {
                    this.List.RemoveAt(0);
                }
            }
        }
    }
}
