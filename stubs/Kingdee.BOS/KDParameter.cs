// Stand-in for the platform's data access parameters (Kingdee.BOS), which cannot be had here:
// called members only.
namespace Kingdee.BOS.SystemFramework
{
    public enum KDDataType
    {
        String,
        StringN,
        KDString,
        UString,
        NVarchar,
        AnsiStringFix,
        Text,
        Int,
        Bool,
        DateTime
    }

    public class KDParameter
    {
        public KDParameter(string name, KDDataType dataType, int size, DB dataBaseType)
        {
            this.Name = name;
            this.DataType = dataType;
            this.Size = size;
            this.DataBaseType = dataBaseType;
        }

        public KDParameter(string name, KDDataType dataType, int size, DB dataBaseType, object value)
            : this(name, dataType, size, dataBaseType)
        {
            this.Value = value;
        }

        public string Name { get; }

        public KDDataType DataType { get; }

        public int Size { get; }

        public DB DataBaseType { get; }

        public object Value { get; set; }
    }
}
