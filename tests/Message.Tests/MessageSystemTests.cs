using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.MessageSystem;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Msg = Kingdee.ERP.HRMS.BusinessFacade.MessageSystem.Message;
using Xunit;

namespace Message.Tests
{
    [Collection(TestDatabase.Collection)]
    public class MessageSystemTests
    {
        public MessageSystemTests()
        {
            TestDatabase.Connect();
        }

        private static bool Listed(CompanyBulletinCollection list, Guid id)
        {
            return list.Cast<CompanyBulletin>().Any(b => b.ID == id);
        }

        // A message is sent to a user, found among the user's unread messages, read and so leaves them.
        [Fact]
        public void A_message_is_sent_read_back_and_marked_read()
        {
            Guid sender = User.GetUser("administrator").ID;
            Guid reciever = Guid.NewGuid();
            DbUtils.RunCommand("insert into HRMS_Users (ID, Account) values (?, ?)", DbUtils.MakeGuidInParam("", reciever),
                DbUtils.MakeNVarCharInParam("", reciever.ToString("N").Substring(0, 20), 50));
            Guid id = Msg.OnlySendMessageForSingle(reciever, sender, "Meeting", "At ten");

            Func<ReadStatus, Guid[]> list = status => Msg.GetMessage(reciever, (int)status, LoginSystemEnum.LoginHR)
                .Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray();
            Assert.Equal(new[] { id }, list(ReadStatus.NotRead));
            Msg message = new Msg(id);
            Assert.Equal("Meeting", message.Subject);
            Assert.Equal("At ten", message.Body);
            Assert.False(message.IsRead);

            message.IsRead = true;
            Assert.Empty(list(ReadStatus.NotRead));
            Assert.Equal(new[] { id }, list(ReadStatus.Read));
        }

        // A bulletin is written (not yet published), read back, published and deleted.
        [Fact]
        public void A_bulletin_is_written_published_and_deleted()
        {
            User sender = User.GetUser("administrator");
            CompanyBulletin bulletin = CompanyBulletin.Create(sender, "Holiday", "See @@@ID", DateTime.Today.AddDays(7), Importance.Normal);

            CompanyBulletin read = new CompanyBulletin(bulletin.ID);
            Assert.Equal("Holiday", read.Subject);
            Assert.Equal("See " + bulletin.ID, read.Body);
            Assert.Equal(Importance.Normal, read.Importance);
            Assert.Equal(sender.ID, read.Sender.ID);
            Assert.Equal(IfSent.NoSent, read.Sent);
            Assert.True(Listed(CompanyBulletinCollection.GetCompanyBulletinCollection((int)IfSent.NoSent), bulletin.ID));

            read.Send();
            Assert.Equal(IfSent.Sent, read.Sent);
            Assert.Equal(DateTime.Today, read.SentOn.Date);
            Assert.True(Listed(CompanyBulletinCollection.GetCompanyBulletinCollection((int)IfSent.Sent), bulletin.ID));
            Assert.False(Listed(CompanyBulletinCollection.GetCompanyBulletinCollection((int)IfSent.NoSent), bulletin.ID));

            CompanyBulletin.Delete(bulletin.ID);
            Assert.False(Listed(CompanyBulletinCollection.GetCompanyBulletinCollection(), bulletin.ID));
        }

        // Recipients are added to an owner's list, one entry is saved with a new recipient, one is
        // taken off, and the list is cleared.
        [Fact]
        public void A_recipient_list_is_filled_changed_and_cleared()
        {
            Guid owner = Guid.NewGuid();
            Guid a = Guid.NewGuid(), b = Guid.NewGuid(), c = Guid.NewGuid();
            RecipientListCategory category = RecipientListCategory.AppraisalSolution;
            RecipientList.AddRecipient(category, owner, a + "," + b);
            DataTable list = RecipientList.GetRecipient(category, owner);
            Assert.Equal(new[] { a, b }, list.Rows.Cast<DataRow>().Select(r => (Guid)r["FRecipientID"]).ToArray());

            RecipientList entry = new RecipientList(list.Rows[1]);
            Assert.Equal(category, entry.Category);
            entry.RecipientID = c;
            entry.Save();
            RecipientList.DeleteRecipient(category, owner, a);
            Assert.Equal(new[] { c }, RecipientList.GetRecipient(category, owner).Rows.Cast<DataRow>().Select(r => (Guid)r["FRecipientID"]).ToArray());

            RecipientList added = new RecipientList();
            added.Category = category;
            added.OwnerID = owner;
            added.RecipientID = a;
            added.Save();
            Assert.Equal(2, RecipientList.GetRecipient(category, owner).Rows.Count);

            RecipientList.DeleteRecipient(category, owner);
            Assert.Equal(0, RecipientList.GetRecipient(category, owner).Rows.Count);
            // A list of no category is never read from the database.
            Assert.Equal(0, RecipientList.GetRecipient(RecipientListCategory.NoSpecified, owner).Rows.Count);
        }

        // A task is created in a folder, found there, worked on and completed.
        [Fact]
        public void A_task_is_created_in_its_folder_and_completed()
        {
            TaskFolder folder = new TaskFolder(Guid.NewGuid());
            Task task = Task.CreateTask("Review contracts", "All of May", folder);
            Assert.Equal(new[] { task.ID }, folder.Tasks.Cast<Task>().Select(t => t.ID).ToArray());
            Assert.True(task.UnRead);

            task.Status = TaskStatus.TaskInProcess;
            task.PercentComplete = 50;
            task.ActualWork = TimeSpan.FromHours(3);
            Task read = folder.Tasks[0];
            Assert.Equal(TaskStatus.TaskInProcess, read.Status);
            Assert.Equal((short)50, read.PercentComplete);
            Assert.Equal(TimeSpan.FromHours(3), read.ActualWork);

            read.Complete = true;
            read.Status = TaskStatus.TaskComplete;
            Assert.True(new Task(task.ID).Complete);
            Assert.Equal("Review contracts", new Task(task.ID).Subject);
        }

        // A custom alert's related table is added and then changed on the same object: the second save updates it.
        [Fact]
        public void A_new_custom_table_relation_saved_twice_is_updated()
        {
            PresiveCustomTables relation = new PresiveCustomTables();
            relation.ID = Guid.NewGuid();
            relation.RelationTableID = Guid.NewGuid();
            relation.RelationType = 1;
            relation.Save();
            relation.RelationType = 2;
            relation.Save();

            Assert.Equal(2, new PresiveCustomTables(relation.ID).RelationType);
        }
    }
}
