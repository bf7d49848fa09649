using System;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class JobCategoryCollectionTests
    {
        public JobCategoryCollectionTests()
        {
            TestDatabase.Connect();
        }

        // The job-category pages read the system's categories from JobCategory.List: with exactly 16 of them (the
        // collection's array full), each one is read by its index.
        [Fact]
        public void Each_of_sixteen_job_categories_is_read_by_index()
        {
            Guid system = Guid.NewGuid();
            Guid[] ids = Enumerable.Range(1, 16).Select(i => JobCategory.Create(system, "类别" + i, i.ToString())).ToArray();

            JobCategoryCollection list = JobCategory.List(system);
            Assert.Equal(ids, Enumerable.Range(0, list.Count).Select(i => list[i].ID));
        }
    }
}
