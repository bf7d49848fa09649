using System;
using System.Data;
using Kingdee.ERP.HRMS.Data;
using Xunit;

namespace Kingdee.ERP.HRMS.Tests
{
    /// <summary>The value readers that the facades call for every row.</summary>
    public class DbUtilsValueTests
    {
        [Fact]
        public void NullsFromTheDatabaseAreReadAsEmptyValues()
        {
            Assert.Equal(Guid.Empty, DbUtils.GetGuidValue(DBNull.Value));
            Assert.Equal(DateTime.MinValue, DbUtils.GetDateTimeValue(DBNull.Value));
            Assert.Equal(string.Empty, DbUtils.GetStringValue(DBNull.Value));
            Assert.Equal(0, DbUtils.GetInt32Value(DBNull.Value));
            Assert.Equal(DBNull.Value, DbUtils.GetNullValue(""));
            Assert.Equal(0, DbUtils.GetNullValue(0));
        }

        [Fact]
        public void NumbersAreReadFromTheTypesTheProviderReturns()
        {
            Assert.Equal(12, DbUtils.GetInt32Value("12"));
            Assert.Equal(2, DbUtils.GetInt32Value(2.5m));
            Assert.Equal(7L, DbUtils.GetInt64Value((short)7));
            Assert.Equal(5L, DbUtils.GetInt64Value(DBNull.Value, 5L));
            Assert.Throws<FormatException>(() => DbUtils.GetInt32Value("12.0"));
            Assert.Throws<Exception>(() => DbUtils.GetInt32Value(1.5d));
        }

        // 职责权重（PositionDescDutyAdd）取两位：一位小数的 0.3 原样返回，不多出末尾的 1。
        [Fact]
        public void Rounding_a_value_with_fewer_decimals_returns_it_unchanged()
        {
            Assert.Equal(0.3m, DbUtils.KDRound(0.3m, 2));
        }
    }
}
