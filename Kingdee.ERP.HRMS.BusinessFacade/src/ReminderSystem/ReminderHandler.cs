using System;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;

namespace Kingdee.ERP.HRMS.BusinessFacade.ReminderSystem {

      /// <summary>
      /// Creates, selects and drops reminders.
      /// </summary>
      public class ReminderHandler
      {
            /// <summary>
            /// Create a reminder message.
            /// </summary>
            /// <param name="subject">The subject of the message</param>
            /// <param name="content">The details of the message</param>
            /// <param name="targetuser">The user who should be informed</param>
            /// <param name="Remindertime">When to inform the receiver</param>
            /// <param name="expire">The expired time</param>
            /// <param name="type">The type of the reminder</param>
            /// <returns>Return the reminder object</returns>
            public Reminder CreateReminder(string subject, string content, User targetuser, DateTime Remindertime, DateTime expire,ReminderType type)
            {
                  // Reminders created without a sender are attributed to User.SystemUser.
                  return CreateReminder(subject,content,targetuser,Remindertime,expire,type,User.SystemUser);
            }

            public Reminder CreateReminder(string subject,string content,User targetuser, DateTime Remindertime,DateTime expire,ReminderType type, User sender)
            {
                  throw new Exception("To be supplied");
            }

            public static ReminderCollection Select(string queryconditions)
            {
                  throw new Exception("To be supplied");
            }

            /// <summary>
            /// Each reminder drops itself in turn. An exception from one Drop ends the loop and
            /// leaves the later ones in place, and a null collection throws before anything is
            /// dropped.
            /// </summary>
            public static void Drop(ReminderCollection Reminders)
            {
                  foreach(Reminder r in Reminders)
                  {
                        r.Drop();
                  }
            }

            /// <summary>
            /// The reminders are selected first and then dropped, so which reminders go depends
            /// entirely on how Select reads queryconditions.
            /// </summary>
            public static void Drop(string queryconditions)
            {
                  ReminderCollection reminders = Select(queryconditions);
                  Drop(reminders);
            }
      }
}
