using System;
using System.Data;

namespace Kingdee.ERP.HRMS.BusinessFacade.CompetencySystem
{
    /// <summary>
    /// 描述： 人 个人能力AP
    /// </summary>
    public interface IPersonalCompetency
    {	
	    /// <summary>
	    /// ID
	    /// </summary>
	    System.Guid ID
	    {
		    // Read-only: the interface has no setters, so the fields can only be changed by the
		    // implementing class.
		    get ;
	    }
	    /// <summary>
	    /// PersonID
	    /// </summary>
	    System.Guid PersonID
	    {
		    get ;
	    }
	    /// <summary>
	    /// CompetencyID
	    /// </summary>
	    System.Guid CompetencyID
	    {
		    get ;
	    }
	    /// <summary>
	    /// LevelID
	    /// </summary>
	    System.Guid LevelID
	    {
		    get ;
	    }
	    /// <summary>
	    /// Comment
	    /// </summary>
	    string Comment
	    {
		    get ;
	    }

        /// <summary>
        /// Takes the person ID as an argument instead of using this instance's PersonID.
        /// </summary>
        DataTable GetPersonalCompetencyList(Guid personalID);

        /// <summary>
        /// Save and Delete act on the values exposed by the properties above.
        /// </summary>
        void Save();

        void Delete();
    }
}
