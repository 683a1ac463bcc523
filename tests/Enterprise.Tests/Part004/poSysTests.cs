using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fenvovia.Libs.Base;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// poSys rules that many jobs rest on: serialization, sequential ids, LIKE patterns, rounding, null/equality
    /// </summary>
    public class poSysTests
    {
        [Fact]
        public void SerializeRoundTripsWithAndWithoutCompression()
        {
            DataSet ds = new DataSet("Data");
            DataTable tb = ds.Tables.Add("ITEMS");
            tb.Columns.Add("CODE", typeof(string));
            tb.Columns.Add("DATE", typeof(DateTime));
            for (int i = 0; i < 200; i++)
            {
                tb.Rows.Add("item " + i, new DateTime(2024, 1, 1).AddDays(i));
            }

            byte[] plain = poSys.Serialize(ds, false);
            byte[] packed = poSys.Serialize(ds, true);
            Assert.True(packed.Length < plain.Length / 2);

            DataSet back = poSys.Deserialize<DataSet>(packed, true);
            Assert.Equal(200, back.Tables["ITEMS"].Rows.Count);
            Assert.Equal("item 199", back.Tables["ITEMS"].Rows[199]["CODE"]);
            Assert.Equal(new DateTime(2024, 1, 1).AddDays(199), back.Tables["ITEMS"].Rows[199]["DATE"]);
            Assert.Equal(200, ((DataSet)poSys.Deserialize(plain, false)).Tables[0].Rows.Count);
            Assert.Null(poSys.Deserialize(null, true));

            // a clone is a deep copy
            var dict = new Dictionary<string, List<int>> { { "a", new List<int> { 1 } } };
            var copy = poSys.CloneObject(dict);
            copy["a"].Add(2);
            Assert.Single(dict["a"]);
        }

        [Fact]
        public void SequentialGuidsSortInCreationOrder()
        {
            List<string> ids = Enumerable.Range(0, 2000).Select(i => poSys.SequentialGuid()).ToList();

            Assert.Equal(ids, ids.OrderBy(p => p, StringComparer.Ordinal));
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Assert.All(ids, p => Guid.Parse(p));
            Assert.NotEqual(poSys.EmptyGUID, ids[0]);
        }

        [Fact]
        public void DbFixStringToLikeWrapsPlainTextAndKeepsUserWildcards()
        {
            Assert.Equal("%abc%", poSys.DbFixStringToLike("abc"));
            Assert.Equal("abc%", poSys.DbFixStringToLike("abc", 2));
            Assert.Equal("%abc", poSys.DbFixStringToLike("abc", 3));
            Assert.Equal("a%c", poSys.DbFixStringToLike("a*c", 2));
            Assert.Equal("ab%", poSys.DbFixStringToLike("ab%"));
            Assert.Equal("%%", poSys.DbFixStringToLike(null));
            Assert.True(poSys.DbContainsWildcard("a*"));
            Assert.False(poSys.DbContainsWildcard("a_b"));
        }

        [Fact]
        public void DecimalRoundRoundsHalfAwayFromZero()
        {
            Assert.Equal(2.35m, poSys.DecimalRound(2.345m, 2));
            Assert.Equal(-2.35m, poSys.DecimalRound(-2.345m, 2));
            Assert.Equal(3m, poSys.DecimalRound(2.5m, 0));
            Assert.Equal(1.25m, poSys.DecimalRound(1.25m, short.MaxValue));
            Assert.Equal(2m, poSys.DecimalRound(1.5m, -3));
        }

        [Fact]
        public void NullAndEqualityRules()
        {
            Assert.True(poSys.IsNull(DBNull.Value));
            Assert.True(poSys.IsNull(""));
            Assert.False(poSys.IsNull(" "));
            Assert.False(poSys.IsNull(0));

            Assert.True(poSys.IsEquals(DBNull.Value, null));
            Assert.True(poSys.IsEquals((short)5, 5L));
            Assert.True(poSys.IsEquals(5m, 5.0));
            Assert.True(poSys.IsEquals(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
            Assert.False(poSys.IsEquals("ABC", "abc"));
            Assert.False(poSys.IsEquals(0, DBNull.Value));
            Assert.True(poSys.Compare("ABC", "abc"));
        }
    }
}
