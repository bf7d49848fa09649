// Stand-in for DevExpress.XtraTreeList (DevExpress is not available): a tree node that holds
// its row's values by field name, and the node-visiting operation.
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object GetValue(string fieldName)
        {
            object value;
            return values.TryGetValue(fieldName, out value) ? value : null;
        }

        public void SetValue(string fieldName, object value)
        {
            values[fieldName] = value;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    using DevExpress.XtraTreeList.Nodes;

    /// <summary>Visits tree nodes one by one.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
