// Stand-in for the ADODB COM library (Microsoft ActiveX Data Objects), which cannot be had here.
// A small working replacement: a Recordset is a forward cursor over a DataTable, with only the
// members that the program calls; Open fills it through the OLE DB replacement (stubs/OleDb).
using System;
using System.Data;

namespace ADODB
{
    public enum ParameterDirectionEnum { adParamUnknown = 0, adParamInput = 1, adParamOutput = 2, adParamInputOutput = 3, adParamReturnValue = 4 }

    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7, adBSTR = 8,
        adIDispatch = 9, adError = 10, adBoolean = 11, adVariant = 12, adIUnknown = 13, adDecimal = 14, adTinyInt = 16,
        adBigInt = 20, adFileTime = 64, adGUID = 72, adBinary = 128, adChar = 129, adWChar = 130, adNumeric = 131,
        adDBDate = 133, adDBTime = 134, adDBTimeStamp = 135, adPropVariant = 138, adVarNumeric = 139, adVarChar = 200,
        adLongVarChar = 201, adVarWChar = 202, adLongVarWChar = 203, adVarBinary = 204, adLongVarBinary = 205
    }

    public enum BookmarkEnum { adBookmarkCurrent = 0, adBookmarkFirst = 1, adBookmarkLast = 2 }
    public enum CursorLocationEnum { adUseNone = 1, adUseServer = 2, adUseClient = 3 }
    public enum CursorTypeEnum { adOpenUnspecified = -1, adOpenForwardOnly = 0, adOpenKeyset = 1, adOpenDynamic = 2, adOpenStatic = 3 }
    public enum LockTypeEnum { adLockUnspecified = -1, adLockReadOnly = 1, adLockPessimistic = 2, adLockOptimistic = 3, adLockBatchOptimistic = 4 }
    public enum PersistFormatEnum { adPersistADTG = 0, adPersistXML = 1 }

    public class Field
    {
        private readonly Recordset owner;
        private readonly int ordinal;

        internal Field(Recordset owner, int ordinal)
        {
            this.owner = owner;
            this.ordinal = ordinal;
        }

        public string Name
        {
            get { return owner.Table.Columns[ordinal].ColumnName; }
        }

        public object Value
        {
            get { return owner.EOF || owner.BOF ? DBNull.Value : owner.Table.Rows[owner.Position][ordinal]; }
        }
    }

    public class Fields
    {
        private readonly Recordset owner;

        internal Fields(Recordset owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return owner.Table.Columns.Count; }
        }

        public Field this[object index]
        {
            get
            {
                int ordinal = index is string name ? owner.Table.Columns.IndexOf(name) : Convert.ToInt32(index);
                if (ordinal < 0 || ordinal >= Count)
                    throw new IndexOutOfRangeException("Item cannot be found in the collection: " + index);
                return new Field(owner, ordinal);
            }
        }
    }

    public class Recordset
    {
        internal DataTable Table = new DataTable();
        internal int Position;

        public Recordset() { }

        /// <summary>A recordset over rows that a stand-in or the program already holds.</summary>
        public Recordset(DataTable table)
        {
            Table = table;
        }

        public CursorLocationEnum CursorLocation { get; set; }
        public int PageSize { get; set; }
        public string Sort { get; set; }
        public object Filter { get; set; }

        public Fields Fields
        {
            get { return new Fields(this); }
        }

        public int RecordCount
        {
            get { return Table.Rows.Count; }
        }

        public bool EOF
        {
            get { return Position >= Table.Rows.Count; }
        }

        public bool BOF
        {
            get { return Position < 0 || Table.Rows.Count == 0; }
        }

        public void MoveFirst()
        {
            Position = 0;
        }

        public void MoveNext()
        {
            if (!EOF) Position++;
        }

        public void Move(int numRecords, object start)
        {
            int from = start is BookmarkEnum b && b == BookmarkEnum.adBookmarkFirst ? 0
                : start is BookmarkEnum l && l == BookmarkEnum.adBookmarkLast ? Table.Rows.Count - 1 : Position;
            Position = Math.Max(0, Math.Min(Table.Rows.Count, from + numRecords));
        }

        /// <summary>Runs the SQL on the connection string through the OLE DB replacement; Filter and Sort apply as a view.</summary>
        public void Open(object source, object activeConnection, CursorTypeEnum cursorType, LockTypeEnum lockType, int options)
        {
            DataTable table = new DataTable();
            using (Stubs.OleDb.OleDbDataAdapter adapter = new Stubs.OleDb.OleDbDataAdapter(source.ToString(), activeConnection.ToString()))
            {
                adapter.Fill(table);
            }
            DataView view = new DataView(table);
            if (Filter is string filter && filter != "") view.RowFilter = filter;
            if (!string.IsNullOrEmpty(Sort)) view.Sort = Sort;
            Table = view.ToTable();
            Position = 0;
        }

        public void Save(object destination, PersistFormatEnum persistFormat)
        {
            Table.TableName = string.IsNullOrEmpty(Table.TableName) ? "Recordset" : Table.TableName;
            Table.WriteXml(destination.ToString(), XmlWriteMode.WriteSchema);
        }

        public void Close()
        {
            Position = Table.Rows.Count;
        }
    }
}
