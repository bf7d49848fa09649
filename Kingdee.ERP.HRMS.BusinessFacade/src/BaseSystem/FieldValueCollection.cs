/*
 * Holds an ordered list of FieldValue entries in an ArrayList and exposes the collection members
 * over it. Entries can be found by position, field name, field ID or TableField, each lookup a
 * linear scan that returns the first match. The FieldValueInfoCollection property converts the
 * entries to their info form in index order, and a private helper formats them into a localized
 * error text.
 */
using System;
using System.Collections;
using Kingdee.ERP.HRMS.DataAccess;
using Kingdee.ERP.HRMS.DataAccess.BaseSystemDB;
using Kingdee.ERP.HRMS.Common;

namespace Kingdee.ERP.HRMS.BusinessFacade.BaseSystem
{
    #region FieldValue
    /// <summary>
    /// 字段/值
    /// </summary>
    public class FieldValueCollection:System.Collections.ICollection
    {
        // Minimum size for an array in the collection is 4.
        private const int _MinimumGrow = 4;

        private System.Collections.ArrayList _items;
        public FieldValueCollection()
        {
            _items = new System.Collections.ArrayList();
        }
        #region ICollection 成员

        public int Count
        {
            get 
            {
                return _items.Count;
            }
        }

        public bool IsSynchronized
        {
            get 
            {
                return _items.IsSynchronized;
            }
        }

        public object SyncRoot
        {
            get 
            {
                return _items;
            }
        }

        public void CopyTo(Array array, int index)
        {
            _items.CopyTo(array, index);
        }

        #endregion

       
        #region IEnumerable 成员

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #endregion
        #region IList 成员

        public bool IsFixedSize
        {
            get 
            {
                return _items.IsFixedSize;
            }
        }

        public bool IsReadOnly
        {
            get 
            {
                return _items.IsReadOnly;
            }
        }

        /// <summary>
        /// The cast holds because Add and Insert accept only FieldValue. A bad index throws from
        /// the ArrayList.
        /// </summary>
        public FieldValue this[int index]
        {
            get 
            {
                return (FieldValue)_items[index];
            }
        }

        /// <summary>
        /// Name and ID lookups throw when nothing matches, while the TableField lookup below
        /// returns null. With duplicate fields, only the first entry is ever returned.
        /// </summary>
        public FieldValue this[string fieldname]
        {
            get 
            {
                for (int i=0; i<_items.Count; i++)
                {
                    if (this[i].Field.Name == fieldname)
                        return (FieldValue)_items[i];
                }
                throw new Exception("No has field");
            }
        }

        public FieldValue this[Guid fieldid]
        {
            get 
            {
                for (int i=0; i<_items.Count; i++)
                {
                    if (this[i].Field.ID == fieldid)
                        return (FieldValue)_items[i];
                }
                throw new Exception("No has field");
            }
        }

        public FieldValue this[TableField field]
        {
            get 
            {
                for (int i=0; i<_items.Count; i++)
                {
                    if (this[i].Field.ID == field.ID)
                        return (FieldValue)_items[i];
                }
                return null;
            }
            set 
            {
                throw new Exception("To be suplied");
            }
        }

        public int Add(Guid fieldid, object fieldvalue)
        {
            return Add(new FieldValue(fieldid, fieldvalue)); ;
        }

        public int Add(TableField field, object fieldvalue)
        {
            return Add(new FieldValue(field, fieldvalue));
        }

        /// <summary>
        /// There is no duplicate check, so adding the same field twice keeps both entries. Returns
        /// the new entry's index, e.g. 0 for the first Add.
        /// </summary>
        public int Add(FieldValue value)
        {
            int itemIndex = _items.Add(value);
            return itemIndex;
        }

        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Matches by reference only, so a separate FieldValue with the same field and value is not
        /// found. Null entries are skipped, so searching for null gives false here and -1 in
        /// IndexOf.
        /// </summary>
        public bool Contains(FieldValue value)
        {
            foreach (FieldValue item in _items)
            {
                if (item != null && value == (object)(item))
                {
                    return true;
                }
            }

            return false;
        }

        public int IndexOf(FieldValue value)
        {
            for (int i=0; i<_items.Count; i++)
            {
                if (_items[i] != null && value == (object)(_items[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        public void Insert(int index, FieldValue value)
        {
            _items.Insert(index, value);
        }

        public void Remove(FieldValue value)
        {
            _items.Remove(value);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        #endregion
        /// <summary>
        /// A new collection is built on every read, so adding to or removing from it leaves this
        /// collection unchanged.
        /// </summary>
        public FieldValueInfoCollection FieldValueInfoCollection
        {
            get 
            {
                FieldValueInfoCollection values = new FieldValueInfoCollection();
                for (int i=0; i<this.Count; i++)
                {
                    values.Add(this[i].FieldValueInfo);
                }
                return values;
            }
        }
        #region A private function, used to return content of exception.
        /// <summary>
        /// Produces the localized prefix followed by name|value pairs joined by commas. For
        /// example, fields A=1 and B=x give "A|1,B|x" after the prefix. A null Value would throw
        /// here.
        /// </summary>
        private string ToSearizeString()
        {
            string content = String.Empty;
            foreach (FieldValue item in _items)
            {
                if (item != null) 
                {
                    if (content != String.Empty) 
                        content += ",";
                    content += item.Field.Name;
                    content += "|";
                    content += item.Value.ToString();
                }
            }
            return HRResource.GetResource("错误信息", "009004027488") + content;
        }
        #endregion
    }
    #endregion

}
