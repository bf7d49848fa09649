/*
 * Finds the node whose key column matches a given value when a DevExpress tree list runs this
 * operation over its nodes, calling Execute once for each visited node.
 */
namespace Kingdee.K3.HR.ClientCommon.Public
{
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;
    using System;

    public class TreeListCurrentNodeOperation : TreeListOperation
    {
        private object _keyValue;
        private TreeListNode _currentNode;
        private string _keyFieldName = string.Empty;

        public TreeListCurrentNodeOperation(object keyValue, string keyFieldName)
        {
            this._keyValue = keyValue;
            this._keyFieldName = keyFieldName;
        }

        /// <summary>
        /// Compares the string forms, so an int key 5 matches a stored "5". A null key never
        /// matches, and if several nodes match, the last one visited wins.
        /// </summary>
        public override void Execute(TreeListNode node)
        {
            if ((this._keyValue != null) && node.GetValue(this._keyFieldName).ToString().Equals(this._keyValue.ToString()))
            {
                this._currentNode = node;
            }
        }

        /// <summary>
        /// Null until a matching node has been visited.
        /// </summary>
        public TreeListNode CurrentNode
        {
            get
            {
                return this._currentNode;
            }
        }
    }
}
