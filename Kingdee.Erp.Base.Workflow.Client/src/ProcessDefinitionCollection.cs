/*
 * Wraps an ArrayList of ProcessDefinition objects behind ICollection and adds a typed indexer. One
 * constructor fills it from a DataTable, building one definition per row with the given client,
 * and the ICollection members pass straight through to the list.
 */
namespace Kingdee.Erp.Base.Workflow.Client
{
    using System;
    using System.Collections;
    using System.Data;

    public class ProcessDefinitionCollection : ICollection, IEnumerable
    {
        private ArrayList _procList;

        public ProcessDefinitionCollection()
        {
            this._procList = new ArrayList();
        }

        /// <summary>
        /// A null table gives an empty collection; otherwise rows are added in table order.
        /// </summary>
        public ProcessDefinitionCollection(WfClient client, DataTable data)
        {
            this._procList = new ArrayList();
            if (data != null)
            {
                foreach (DataRow row in data.Rows)
                {
                    this.Add(new ProcessDefinition(client, row));
                }
            }
        }

        public void Add(ProcessDefinition item)
        {
            this._procList.Add(item);
        }

        public void CopyTo(Array array, int index)
        {
            this._procList.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return this._procList.GetEnumerator();
        }

        public int Count
        {
            get
            {
                return this._procList.Count;
            }
        }

        /// <summary>
        /// A plain ArrayList reports false here, so shared use needs a lock on SyncRoot.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return this._procList.IsSynchronized;
            }
        }

        /// <summary>
        /// Read-only; the cast holds because Add is the only way items enter, and a bad index
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public ProcessDefinition this[int index]
        {
            get
            {
                return (ProcessDefinition) this._procList[index];
            }
        }

        public object SyncRoot
        {
            get
            {
                return this._procList.SyncRoot;
            }
        }
    }
}
