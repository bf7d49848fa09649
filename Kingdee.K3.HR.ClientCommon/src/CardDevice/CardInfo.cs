/*
 * Holds the fields read from an identity card as a plain mutable data object, with no validation
 * or logic beyond get/set. The constructor gives the gender and the three dates explicit starting
 * values. The name, addresses, ID number, issuing authority and photo start as null, and Nation
 * starts at its enum default. Callers fill the properties one at a time and read them back
 * unchanged.
 */
using System;
using Kingdee.K3.HR.Common.Model;

namespace Kingdee.K3.HR.ClientCommon.CardDevice
{
    //身份证信息类
    public class CardInfo
    {
        private string _name;
        private SexCode _gender;
        private Nation _nation;
        private DateTime _birthday;
        private string _address;
        private string _latestAddress;
        private string _IDNumber;
        private System.Drawing.Image _photo;
        private string _authInstitution;
        private DateTime _validFrom;
        private DateTime _validTo;

        public CardInfo()
        {
            // 空 is used as the gender value until one is assigned.
            _gender = SexCode.空;
            // DateTime.MinValue marks each date as not yet assigned, so a caller can compare
            // against MinValue rather than test for null, which a non-nullable DateTime cannot
            // hold.
            _birthday = DateTime.MinValue;
            _validFrom = DateTime.MinValue;
            _validTo = DateTime.MinValue;
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 性别
        /// </summary>
        public SexCode Gender
        {
            get { return _gender; }
            set { _gender = value; }
        }
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime Birthday
        {
            get { return _birthday; }
            set { _birthday = value; }
        }
        /// <summary>
        /// 民族
        /// </summary>
        public Nation Nation
        {
            get { return _nation; }
            set { _nation = value; }
        }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string IDNumber
        {
            get { return _IDNumber; }
            set { _IDNumber = value; }
        }
        /// <summary>
        /// 身份证的地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Kept separately from Address; nothing here copies or links one to the other, so either
        /// may be null while the other is set.
        /// </summary>
        public string LatestAddress
        {
            get { return _latestAddress; }
            set { _latestAddress = value; }
        }

        /// <summary>
        /// 头像
        /// </summary>
        public System.Drawing.Image Photo
        {
            // The Image is stored and returned as the same reference; this class never disposes or
            // clones it.
            get { return _photo; }
            set { _photo = value; }
        }

        /// <summary>
        /// 签发机关
        /// </summary>
        public string AuthInstitution
        {
            get { return _authInstitution; }
            set { _authInstitution = value; }
        }

        /// <summary>
        /// 有效期（始）
        /// </summary>
        public DateTime ValidFrom
        {
            // ValidFrom and ValidTo are independent; no check ensures ValidFrom precedes ValidTo.
            get { return _validFrom; }
            set { _validFrom = value; }
        }
        /// <summary>
        /// 有效期（止）
        /// </summary>
        public DateTime ValidTo
        {
            get { return _validTo; }
            set { _validTo = value; }
        }
    }
}
