/*
 * Holds the settings for one column of an appraisal process form: its title, a data table with the
 * name of its value field, an integer weight, a remark and its writer, and two switches for
 * allowing scores and remarks. It has no logic; callers fill it and read it back through its
 * properties.
 */
#region

using System.Data;

#endregion

namespace HrWebUIV92.Appraisal
{
    public class AppraiseProcessFormControlColumnData
    {
        /// <summary>
        /// Both switches start true, so a new instance allows scores and remarks until a caller
        /// turns them off.
        /// </summary>
        private bool _allowPoint = true;
        private bool _allowRemark = true;
        private string _dataValueField;
        private string _remark;
        private string _remarkWriter;

        private string _title;
        /// <summary>
        /// Weight is an int and starts at 0 until set.
        /// </summary>
        private int _weight;
        private DataTable _data;

        public AppraiseProcessFormControlColumnData()
        {
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public DataTable ColumnData
        {
            get { return _data; }
            set { _data = value; }
        }

        public int Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        public string DataValueField
        {
            get { return _dataValueField; }
            set { _dataValueField = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public string RemarkWriter
        {
            get { return _remarkWriter; }
            set { _remarkWriter = value; }
        }

        public bool AllowRemark
        {
            get { return _allowRemark; }
            set { _allowRemark = value; }
        }

        public bool AllowPoint
        {
           get{return _allowPoint;}
           set{_allowPoint=value;}
        }

    }
}
