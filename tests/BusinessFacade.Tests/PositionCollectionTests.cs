using System;
using System.Linq;
using Kingdee.ERP.HRMS.BusinessFacade.HumanSystem;
using Xunit;

namespace BusinessFacade.Tests
{
    [Collection(TestDatabase.Collection)]
    public class PositionCollectionTests
    {
        public PositionCollectionTests()
        {
            TestDatabase.Connect();
        }

        // Rel_Colleague takes the employee's own position out of the higher-up's next positions: with exactly 16 of them
        // (the collection's array full), a position taken out can be added again.
        [Fact]
        public void A_position_taken_out_of_a_full_list_of_next_positions_is_added_again()
        {
            Guid unit = Guid.NewGuid();
            Guid head = Position.Create("经理", unit, Guid.Empty, 1, Guid.Empty);
            Guid[] clerks = Enumerable.Range(1, 16).Select(i => Position.Create("专员" + i, unit, Guid.Empty, 1, head)).ToArray();

            PositionCollection next = new Position(head).NextPositions;
            Position own = new Position(clerks[0]);
            next.Remove(own);
            Assert.Equal(16, next.Add(own));
            Assert.Equal(clerks.OrderBy(id => id), next.Cast<Position>().Select(p => p.ID).OrderBy(id => id));
        }
    }
}
