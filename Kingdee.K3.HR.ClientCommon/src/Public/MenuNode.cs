using System;
using System.Collections.Generic;

namespace Kingdee.K3.HR.ClientCommon.Public
{
    /// <summary>
    /// 菜单结构中的一个节点(MenuManager 从流程图XML或服务器的菜单表构造)：编号、标题、图标、顺序、说明、子节点
    /// </summary>
    public abstract class MenuNode
    {
        private readonly List<MenuNode> _childNodes = new List<MenuNode>();

        public string ID { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
        public int Index { get; set; }
        public string Description { get; set; }

        /// <summary>许可站点(EncryptSite 的名称)</summary>
        public string SubSystemCode { get; set; }

        public MenuNode Parent { get; private set; }

        public List<MenuNode> ChildNodes
        {
            get { return _childNodes; }
        }

        public void AddChildNode(MenuNode childNode)
        {
            childNode.Parent = this;
            _childNodes.Add(childNode);
        }
    }

    /// <summary>
    /// 菜单模块(有子节点)，可带流程图
    /// </summary>
    public class MenuModule : MenuNode
    {
        public string FlowChartFile { get; set; }
        public string FlowChartID { get; set; }
    }

    /// <summary>
    /// 菜单项：打开的窗体类(FormClass)及其参数
    /// </summary>
    public class MenuItem : MenuNode
    {
        public string FormClass { get; set; }
        public string Argument { get; set; }
        public bool UseWaitForm { get; set; }
    }
}
