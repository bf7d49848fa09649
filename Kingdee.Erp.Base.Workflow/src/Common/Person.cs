/*
 * Serializable record of one person: id, name, email, mobile number and resource position id, each
 * a string exposed through a get/set property. Neither constructor nor any setter checks or
 * changes a value, so every field stays null until it is assigned.
 */
using System;

namespace Kingdee.Erp.Base.Workflow.Common
{
    /// <summary>
    /// 人员
    /// </summary>
    [Serializable]   
    public class Person
    {
        private string _id;
        private string _name;
        private string _email;
        private string _mobile;
        private string _resourcePositionID;

        public Person() { }

        /// <summary>
        /// Arguments are stored in the order given, so callers must pass email before mobile and
        /// the resource position id last.
        /// </summary>
        public Person(string id, string name, string email, string mobile, string resourcePositionID)
        {
            _id = id;
            _name = name;
            _email = email;
            _mobile = mobile;
            _resourcePositionID = resourcePositionID;
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string ResourcePositionID
        {
            get { return _resourcePositionID; }
            set { _resourcePositionID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Email
        {
            get {
                return _email;
            }
            set { _email = value; }
        }
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
    }
}
