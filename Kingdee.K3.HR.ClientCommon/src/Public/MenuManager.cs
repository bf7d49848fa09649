/*
 * Builds a menu tree either from a module table fetched through a remoting proxy or from a
 * flow-chart XML node, keeps the latest tree in a shared list, and answers lookups against it.
 * Each GetMenuList overload replaces that list, so GetMenuNode and GetMenuNodeByFormClass search
 * whichever tree was built last, and one overload must run before any lookup. Recursive converters
 * turn table rows and XML elements into MenuModule nodes for branches and MenuItem nodes for
 * leaves. Lookups walk the tree depth first and return the first match, and menu openings are
 * reported to the server by ID.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Kingdee.K3.HR.Common.Model;
using System.Windows.Forms;
using Kingdee.K3.HR.ClientCommon.Permissions;
using System.Data;
using Kingdee.K3.HR.ClientCommon.FactoryService;
using Kingdee.K3.HR.BusinessFacade.Interface;
using Kingdee.K3.HR.ClientCommon.DynamicForm;
using Kingdee.K3.HR.ClientCommon.DynamicForm.Permissions;
using Kingdee.K3.Core.SMT.PMS;
using Kingdee.K3.HR.ClientCommon.Authen;
using Kingdee.K3.Controls;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 菜单管理器，用于存储整个人力资源系统的菜单结构
    /// 可以通过菜单编号，查找到菜单在树中的位置
    /// 可以根据菜单编号判别菜单导航树是否存在
    /// </summary>
    public class MenuManager
    {
        #region Members

        /// <summary>
        /// Top-level nodes of the most recently built tree. It is null until a GetMenuList overload
        /// runs, and both lookup methods read it afterwards.
        /// </summary>
        private List<MenuNode> _menuInfoList;
        /// <summary>
        /// This proxy is created when the manager is constructed and is used only by LogMenuEvent.
        /// GetMenuList makes its own proxy instead.
        /// </summary>
        private IModuleTree _menuManager = RemotingHelper.CreateProxy<IModuleTree>();
        #endregion

        #region 菜单结构操作
        /// <summary>
        /// 获取当前菜单结构
        /// </summary>
        /// <remarks>
        /// 多组织存在，导致菜单增加，无法使用客户端缓存；
        /// 目前采用直接从数据库获取菜单结构信息
        /// </remarks>
        /// <returns></returns>
        public List<MenuNode> GetMenuList()
        {
            IModuleTree moduleTree = RemotingHelper.CreateProxy<IModuleTree>();
            DataTable dt = moduleTree.GetGUIModuleList();
            _menuInfoList = GetMenuList(dt);

            // Only the direct children of the first top-level node get a SubSystemCode. The table
            // must therefore yield at least one root row (FParentID '0'), or indexing [0] throws.
            // Deeper nodes and the other roots are left unchanged.
            foreach (var item in _menuInfoList[0].ChildNodes)
            {
                // IDs are upper-cased before matching. IDs not listed here keep whatever
                // SubSystemCode they already had, and 4010 and 4020 receive the same code.
                switch (item.ID.ToUpper())
                {
                    case "207":
                        //智能化考勤
                        item.SubSystemCode = EncryptSite.HRATS.ToString();
                        break;
                    case "208":
                        //考勤
                        item.SubSystemCode = EncryptSite.CX.ToString();
                        break;
                    case "269":
                        //宿舍管理
                        item.SubSystemCode = EncryptSite.HrDorm.ToString();
                        break;
                    case "4010":
                        item.SubSystemCode = EncryptSite.Super.ToString();
                        break;
                    case "4020":
                        item.SubSystemCode = EncryptSite.Super.ToString();
                        break;
                    case "4002":
                        item.SubSystemCode = EncryptSite.RS.ToString();
                        break;
                    default:
                        break;
                }
            }

            return _menuInfoList;
        }

        /// <summary>
        /// 从流程图XML节点中获取到菜单结构信息 
        /// </summary>
        /// <param name="flowChartNode">流程图节点</param>
        /// <returns>菜单结构信息</returns>
        public List<MenuNode> GetMenuList(XmlNode flowChartNode)
        {
            List<MenuNode> list = new List<MenuNode>();
            MenuNode menuNode;
            // Non-element children, and elements other than MODULE or ITEM, come back null and are
            // skipped together with everything beneath them.
            foreach (XmlNode item in flowChartNode.ChildNodes)
            {
                menuNode = ConvertXMLNode(item);
                if (menuNode != null)
                {
                    list.Add(menuNode);
                }
            }
            // Replaces any tree built earlier, including one built from the database.
            _menuInfoList = list;
            return _menuInfoList;
        }

        /// <summary>
        /// 从DataTable对象中获取菜单节点
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public List<MenuNode> GetMenuList(DataTable dataTable)
        {
            // Roots are rows whose FParentID is the string '0'. ConvertDataTable pulls in each
            // root's subtree, so rows that cannot be reached from a root never appear in the
            // result.
            DataRow[] rows = dataTable.Select(string.Format("FParentID = '{0}'",0));
            List<MenuNode> list = new List<MenuNode>();
            MenuNode menuNode;
            foreach (DataRow dr in rows)
            {
                menuNode = ConvertDataTable(dr);
                list.Add(menuNode);
            }
            _menuInfoList = list;
            return _menuInfoList;
        }
        #endregion

        #region Method

        #region 从不同数据源构造菜单树
        /// <summary>
        /// 将节点转换为MenuNode或MenuItem节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private MenuNode ConvertXMLNode(XmlNode node)
        {
            //非元素类型的节点略过处理
            if (node.NodeType != XmlNodeType.Element)
            {
                return null;
            }

            MenuNode menuNode=null;
            //第一步，保留节点
            switch (node.Name.ToUpper())
            {
                // Element names are compared case-insensitively, so <module> and <Module> both
                // produce a MenuModule.
                case "MODULE":
                    menuNode = new MenuModule();
                    break;
                case "ITEM":
                    menuNode = new MenuItem();
                    break;
                default:
                    return menuNode;
            }
            //第二步，对于节点存在的属性，做逐一拷贝
            foreach (XmlAttribute att in node.Attributes)
            {
                // Attribute names are matched case-insensitively. Unknown attributes are ignored,
                // and attributes that belong to the other node kind are dropped without an error.
                switch (att.Name.ToUpper())
                {
                    case "ID":
                        menuNode.ID = att.Value;
                        break;
                    case "TITLE":
                        menuNode.Title = att.Value;
                        break;
                    case "ICON":
                        menuNode.Icon = att.Value;
                        break;
                    case "INDEX":
                        // Throws FormatException if the INDEX value is not an integer string.
                        menuNode.Index = Convert.ToInt32(att.Value);
                        break;
                    case "DESCRIPTION":
                    case "DESC":
                        menuNode.Description = att.Value;
                        break;
                    case "USEWAITFORM":
                        if (!(menuNode is MenuItem))
                        {
                            break;
                        }
                        (menuNode as MenuItem).UseWaitForm = Convert.ToBoolean(att.Value);
                        break;
                    case "ARGUMENT":
                        if (!(menuNode is MenuItem))
                        {
                            break;
                        }
                        (menuNode as MenuItem).Argument = att.Value;
                        break;
                    case "TYPE":
                        if (!(menuNode is MenuItem))
                        {
                            break;
                        }
                        (menuNode as MenuItem).FormClass = att.Value;
                        break;
                    //模型新增两个属性xml和chartid 
                    case "XML":
                        if (!(menuNode is MenuModule))
                        {
                            break;
                        }
                        (menuNode as MenuModule).FlowChartFile = att.Value;
                        break;
                    case "CHARTID":
                        if (menuNode is MenuModule)
                        {
                            (menuNode as MenuModule).FlowChartID = att.Value;
                        }
                        break;

                    default:
                        break;
                }

            }
            //最后遍历子节点
            foreach (XmlNode item in node.ChildNodes)
            {
                // Children are converted recursively and appended in document order, not sorted by
                // Index.
                MenuNode childNode = ConvertXMLNode(item);
                if (childNode != null)
                {
                    menuNode.AddChildNode(childNode);
                }
            }

            return menuNode;
        }

        /// <summary>
        /// 将DataRow转化为MenuNode
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private MenuNode ConvertDataTable(DataRow row)
        {
            MenuNode menuNode = null;
            //第一步：保留节点
            string id = row["FID"].ToString();
            // Whether a row is a leaf is decided by the data, not by a type column. If no row
            // names this FID as its FParentID, it becomes a MenuItem; otherwise it becomes a
            // MenuModule. For example, a row with FID 207 and two rows whose FParentID is '207'
            // becomes a module with two children.
            DataRow[] rows = row.Table.Select(string.Format("FParentID='{0}'", id));
            if (rows.Length == 0)
            {
                MenuItem menuItem = new MenuItem();
                menuNode = menuItem;
                // A DBNull class name or parameter becomes an empty string, so these properties
                // are not null for items built from the table.
                menuItem.FormClass = row["FClassName"] is System.DBNull ? string.Empty : row["FClassName"].ToString();
                menuItem.Argument = row["FClassParam"] is System.DBNull ? string.Empty : row["FClassParam"].ToString();
            }
            else
            {
                menuNode = new MenuModule();
            }
            //第二步：添加属性
            menuNode.ID = row["FID"].ToString();
            menuNode.Title = row["FName"].ToString();
            // Convert.ToInt32 throws InvalidCastException if FSequence is DBNull.
            menuNode.Index = Convert.ToInt32(row["FSequence"]);
            //第三步：遍历子节点
            foreach (DataRow item in rows)
            {
                // Children are added in the order the Select call returns them, not sorted by
                // Index.
                MenuNode childNode = ConvertDataTable(item);
                menuNode.AddChildNode(childNode);
            }
            return menuNode;

        }
        #endregion

        #region 从菜单中查找单个节点
        /// <summary>
        /// 根据菜单编号获取菜单节点
        /// 注意菜单编号的大小写
        /// </summary>
        /// <param name="id">菜单编号</param>
        /// <returns>菜单结构节点</returns>
        public MenuNode GetMenuNode(string id)
        {
            MenuNode retNode = null;
            //目前的菜单ID全是大写
            //所以此处先转译大写
            id = id.ToUpper();
            // Each root is searched in order, and the first hit stops the loop. The method returns
            // null when nothing matches.
            foreach (MenuNode node in _menuInfoList)
            {
                retNode = GetMenuNode(node, "ID", id);
                if (retNode != null)
                {
                    break;
                }
            }
            return retNode;
        }

        /// <summary>
        /// 根据系窗体的类获取菜单节点
        /// </summary>
        /// <param name="formClass"></param>
        /// <returns></returns>
        public MenuNode GetMenuNodeByFormClass(string formClass)
        {
            MenuNode retNode = null;
            foreach (MenuNode node in _menuInfoList)
            {
                // formClass must equal the resolved type's ToString output, which is the
                // namespace-qualified type name rather than the raw FormClass string stored on the
                // item.
                retNode = GetMenuNode(node, "FormClass", formClass);
                if (retNode != null)
                {
                    break;
                }
            }
            return retNode;
        }

        /// <summary>
        /// 依据属性和属性值，寻找包含匹配关系的节点
        /// </summary>
        /// <param name="root">菜单节点树根</param>
        /// <param name="fieldName">属性名称</param>
        /// <param name="fieldValue">属性值</param>
        /// <returns></returns>
        private MenuNode GetMenuNode(MenuNode root, string fieldName, string fieldValue)
        {
            MenuNode retNode = null;
            // The search is pre-order and depth first: the node itself is tested before its
            // children, so a matching ancestor hides any matching descendant.
            if (ContainsField(root, fieldName, fieldValue))
            {
                return root;
            }
            foreach (MenuNode node in root.ChildNodes)
            {
                retNode = GetMenuNode(node, fieldName, fieldValue);
                if (retNode != null)
                {
                    break;
                }
            }
            return retNode;
        }

        /// <summary>
        /// 菜单节点是否存在键名与值
        /// </summary>
        /// <param name="menuNode">菜单节点</param>
        /// <param name="fieldName">键名</param>
        /// <param name="fieldValue">值</param>
        /// <returns>是否存在</returns>
        private bool ContainsField(MenuNode menuNode, string fieldName, string fieldValue)
        {
            bool result = false;
            // The field name is case-insensitive. Any name other than ID, FormClass or Title
            // yields false.
            switch (fieldName.ToUpper())
            {
                case "ID":
                    result = menuNode.ID.Equals(fieldValue);
                    break;
                case "FORMCLASS":
                    // Modules carry no form class, so they never match a form-class search.
                    MenuItem menuItem = menuNode as MenuItem;
                    if (menuItem == null)
                    {
                        break;
                    }
                    // Type.GetType resolves the stored name and returns null when it cannot find
                    // the type. Such a node simply does not match, so an item whose class name
                    // cannot be resolved from here is never found this way.
                    System.Type t = System.Type.GetType(menuItem.FormClass);
                    if (t == null)
                    {
                        break;
                    }
                    result = t.ToString().Equals(fieldValue);
                    break;
                case "TITLE":
                    result = menuNode.Title.Equals(fieldValue);
                    break;
                default:
                    break;
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 记录菜单的打开事件
        /// </summary>
        /// <param name="menuItem"></param>
        public void LogMenuEvent(MenuItem menuItem)
        {
            // Only the menu ID is sent, through the proxy created together with the manager.
            _menuManager.LogMenuEvent(menuItem.ID);
        }
        #endregion
    }
}
