using System;
using System.Data;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.ReportSystem;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// The scheme category tree as the pages SchemeTypeCreate, SchemeTypeModify and schemeTypedrop use it.
    /// </summary>
    [Collection(TestDatabase.Collection)]
    public class SchemeTypeTreeTests
    {
        private static readonly Guid Root = new Guid("BDC25650-8BDE-1698-BA8C-169888169888");

        public SchemeTypeTreeTests()
        {
            TestDatabase.Connect();
        }

        [Fact]
        public void A_category_is_created_read_back_renamed_and_deleted_with_its_children()
        {
            string name = "Cat" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid id = SchemeTypeTree.Create(Root, name);

            SchemeTypeTree node = SchemeTypeTree.GetSchemeTypeTree(id);
            Assert.Equal(name, node.Name);
            Assert.Equal(Root, node.ParentID);
            Assert.Equal(0, node.Type);
            Assert.True(SchemeTypeTree.IsExistName(Root, name));
            Assert.Equal(Root.ToString(), SchemeTypeTree.GetTreeParentID(id), StringComparer.OrdinalIgnoreCase);
            Assert.Contains(SchemeTypeTree.GetSchemeTypeTreeDataTable().Rows.Cast<DataRow>(), r => (Guid)r["ID"] == id);

            Guid child = SchemeTypeTree.Create(id, "child");
            Assert.True(node.HasChildren);
            Assert.Equal("child", ((SchemeTypeTree)node.Children[0]).Name);
            Assert.Equal(1, node.GetAllSchemeType().Count);
            Assert.False(node.CheckIsRef());

            SchemeTypeTree.Update(id, name + "x");
            Assert.Equal(name + "x", SchemeTypeTree.GetSchemeTypeTree(id).Name);

            SchemeTypeTree.Delete(id);
            Assert.Throws<ArgumentNullException>(() => SchemeTypeTree.GetSchemeTypeTree(id));
            Assert.Throws<ArgumentNullException>(() => SchemeTypeTree.GetSchemeTypeTree(child));
        }

        [Fact]
        public void Codes_are_dotted_paths_numbered_in_order_and_insert_adds_a_sibling()
        {
            Guid parent = SchemeTypeTree.Create(Root, "P" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string code = SchemeTypeTree.GetSchemeTypeTree(parent).Code;
            Assert.StartsWith("0001.", code);
            Assert.Equal(9, code.Length);

            Guid first = SchemeTypeTree.Create(parent, "a");
            Guid second = SchemeTypeTree.Insert(first, "b");
            Assert.Equal(code + ".0001", SchemeTypeTree.GetSchemeTypeTree(first).Code);
            Assert.Equal(code + ".0002", SchemeTypeTree.GetSchemeTypeTree(second).Code);
            Assert.Equal(parent, SchemeTypeTree.GetSchemeTypeTree(second).ParentID);

            SchemeTypeTree.Delete(parent);
        }

        [Fact]
        public void A_users_favourites_root_is_made_once_and_holds_only_that_users_folders()
        {
            Guid owner = Guid.NewGuid();
            Guid root = SchemeTypeTree.DefaultInsertData(owner);
            Assert.Equal(root, SchemeTypeTree.DefaultInsertData(owner));
            Assert.Equal(2, SchemeTypeTree.GetSchemeTypeTree(root).Type);
            Assert.NotEqual(root, SchemeTypeTree.DefaultInsertHistoryData(owner));

            Guid folder = SchemeTypeTree.FavTypeCreate(root, "mine", owner, 1);
            Assert.True(SchemeTypeTree.ExistsName("mine", owner));
            Assert.False(SchemeTypeTree.ExistsName("mine", Guid.NewGuid()));
            DataTable fav = SchemeTypeTree.GetFavSchemeTypeTreeDataTable(owner);
            Assert.Equal(new[] { root, folder }, fav.Rows.Cast<DataRow>().Select(r => (Guid)r["ID"]).ToArray());
            Assert.Empty(SchemeTypeTree.GetFavSchemeTypeTreeDataTable(Guid.NewGuid()).Rows.Cast<DataRow>());

            SchemeTypeTree.FavTypeUpdate(folder, "renamed", Guid.NewGuid());
            Assert.Equal("mine", SchemeTypeTree.GetSchemeTypeTree(folder).Name);
            SchemeTypeTree.FavTypeDelete(folder, owner);
            Assert.Single(SchemeTypeTree.GetFavSchemeTypeTreeDataTable(owner).Rows.Cast<DataRow>());
        }
    }
}
