using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.HumanSystem
{
    /// <summary>
    /// 职员的学历（HM_EM_Diploma_Degree）：MainDiploma 为主学历的名称（视图 V_HM_EM_TOPDiplomaDetail，同 Employee.Diploma）。
    /// </summary>
    public class EmpDiploma
    {
        private readonly Guid m_emid;

        public EmpDiploma(Guid emid)
        {
            m_emid = emid;
        }

        public string MainDiploma
        {
            get { return new Employee(m_emid).GetEmpDiploma(); }
        }
    }
}
