using System;
using Kingdee.ERP.HRMS.SystemFrameworks;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem
{
   public class RecurringReminder
    {
       /// <summary>
       /// The only state this entity holds; the ID property simply returns it.
       /// </summary>
       private Guid m_id;
       #region Private constructor
       /// <summary>
       /// Constructor: RecurringReminder
       /// </summary>
       private RecurringReminder(Guid id)
       {
           m_id = id;
       }
       #endregion


       #region Public property

       /// <summary>
       /// Unique identifier for the specified object.
       /// </summary>
       public Guid ID
       {
           get
           {
               return this.m_id;               
           }
       }
       /// <summary>
       ///Sender of the reimder entity
       /// </summary>
       public Kingdee.ERP.HRMS.BusinessFacade.UserSystem.User Sender
       {
           get
           {
               // Every data member of this type throws a plain Exception when read; only ID can be
               // read without throwing.
               throw new Exception("To be supplied");
           }
       }

       /// <summary>
       ///Users that this reminder entity will be notified to.
       /// </summary>
       public Kingdee.ERP.HRMS.BusinessFacade.UserSystem.UserCollection TargetUsers
       {
           get
           {
               throw new Exception("To be supplied");
           }
       }
    
       /// <summary>
       ///Subject of the reminder entity
       /// </summary>
       public string Subject
       {
           get
           {
               throw new Exception("To be supplied");
           }
       }

       /// <summary>
       ///Content of the reminder entity
       /// </summary>
       public string Content
       {
           get
           {
               throw new Exception("To be supplied");
           }
       }

       /// <summary>
       /// Type of the Reminder 
       /// </summary>
       public ReminderType Type
       {
           get
           {
               throw new Exception("To be supplied");
           }
       }
       #endregion
       #region Static method supplied by query processor
       /// <summary>
       /// Retrieve reminder entity using the specified ID
       /// </summary>
       /// <param name="Reminderid"></param>
       /// <returns></returns>
       public static RecurringReminder GetRecurringReminder(Guid Reminderid)
       {
        // Every member except ID throws, so this lookup throws before any instance is built;
        // callers cannot reach the null branch yet.
        if (Exists(Reminderid))
        {
               return new RecurringReminder(Reminderid);
           }
           else
           {
               return null;
           }

       }
       /// <summary>
       /// Check whether a reminder entity exists using the specified ID.
       /// </summary>
       /// <param name="Reminderid"></param>
       /// <returns></returns>
       public static bool Exists(Guid Reminderid )
       {
           throw new Exception("To be supplied");
       }
       #endregion



       #region Command method supplied by command processor
       /// <summary>
       /// Throws like the other members, so callers cannot yet delete a reminder.
       /// </summary>
       public void Drop()
       {
           throw new Exception("To be supplied");
       }
       #endregion


       /// <summary>
       /// Both the getter and the setter throw, so callers cannot yet assign a pattern.
       /// </summary>
       public RecurrencePattern RecurrencePattern
       {
           get
           {
               throw new Exception("To be supplied");
           }
           set
           {
               throw new Exception("To be supplied");
           }
       }


    }
}
