using System;
using Kingdee.K3.HR.Common.Model;
using Kingdee.K3.HR.Common.Resource;

namespace Kingdee.K3.HR.BusinessFacade
{
    /// <summary>
    /// 职员变更记录（类型 1，同 Web 的 HistorySystem.EmployeeRecorder）：入职。
    /// </summary>
    public class EmployeeRecorderMaintain : DefaultRecorderMaintain
    {
        public static readonly int Recoder_Type = 1;

        private string xmlString = string.Empty;

        public override int RecoderType { get { return Recoder_Type; } }

        public override string Desc { get { return GetValue("desc"); } }

        protected override string GetXml()
        {
            return this.xmlString;
        }

        /// <summary>
        /// 入职：记在入职日期（没有时为当天），职位为职员所在的职位
        /// </summary>
        public void EnterCompany(Employee em, string reason)
        {
            DateTime enterDate = em.EmpWorkInfo != null && em.EmpWorkInfo.EnterDate != minDate ? em.EmpWorkInfo.EnterDate.Date : DateTime.Today;
            DateTime inDate = em.EmpWorkInfo != null && em.EmpWorkInfo.InPositionDate != minDate ? em.EmpWorkInfo.InPositionDate.Date : enterDate;
            this.CreateDate = enterDate;
            this.SourceID = em.EM_ID;
            this.EventSource = em.UnitName + "->" + em.Name;
            this.xmlString = string.Format("<log type=\"{0}\" ><desc>{1}</desc><positionName>{2}</positionName><inDate>{3}</inDate>"
                + "<outDate></outDate><InPositionDate>{4}</InPositionDate><reason>{5}</reason></log>",
                RecoderType, System.Security.SecurityElement.Escape(em.Name + ResManager.LoadKDString(" 入职 ", "009004027394", ResourceProxy.Language, SubSystemType.BaseHR) + em.PositionName),
                System.Security.SecurityElement.Escape(em.PositionName), enterDate.ToString("yyyy-MM-dd"), inDate.ToString("yyyy-MM-dd"), System.Security.SecurityElement.Escape(reason));
            this.IsNeedToRecord = true;
        }
    }

    /// <summary>
    /// 职位变更记录（类型 2，同 Web 的 HistorySystem.PositionRecorder，记在职位下）：职员离开职位。
    /// </summary>
    public class PositionRecorderMaintain : DefaultRecorderMaintain
    {
        public static readonly int Recoder_Type = 2;

        private string xmlString = string.Empty;

        public override int RecoderType { get { return Recoder_Type; } }

        public override string Desc { get { return GetValue("desc"); } }

        protected override string GetXml()
        {
            return this.xmlString;
        }

        /// <summary>
        /// 删除职员：在其职位下记下离开日期
        /// </summary>
        public void DeleteEmployee(Employee em, DateTime quitDate, string reason)
        {
            this.CreateDate = quitDate;
            this.SourceID = em.PositionID;
            this.EventSource = em.PositionName;
            this.xmlString = string.Format("<log type=\"{0}\" ><desc>{1}</desc><EmployeeID>{2}</EmployeeID><EmployeeName>{3}</EmployeeName>"
                + "<inDate></inDate><outDate>{4}</outDate><reason>{5}</reason></log>",
                RecoderType, System.Security.SecurityElement.Escape(em.Name + " " + reason), em.EM_ID, System.Security.SecurityElement.Escape(em.Name), quitDate.ToString("yyyy-MM-dd"), System.Security.SecurityElement.Escape(reason));
            this.IsNeedToRecord = true;
        }
    }
}
