using System;
using System.Data;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.SqlOM;
using Moq;
using Xunit;
using ZaldeMex.Libs.Base.Helpers;

namespace Enterprise.Tests.Part003
{
    /// <summary>
    /// ecCodeMasksBase: the stored mask of a code setup (regular expression, null text, editability) built from its ecCodeSetupParts rows
    /// </summary>
    public class ecCodeMaskTests
    {
        private static ecMaskItem MaskOf(params object[][] parts)
        {
            var table = new DataTable("ecCodeSetupParts");
            table.Columns.Add("ecPartIndex", typeof(short));
            table.Columns.Add("ecPartType", typeof(string));
            table.Columns.Add("ecPartLength", typeof(short));
            table.Columns.Add("ecPartConst", typeof(string));
            foreach (object[] part in parts)
                table.Rows.Add(part);
            var data = new DataSet();
            data.Tables.Add(table);

            var appContext = new Mock<IpoAppContext>();
            var db = new Mock<IpoDb>();
            db.Setup(p => p.SqlOmExecuteResultSet(It.IsAny<poSelectQuery>())).Returns(data);
            var cache = new Mock<IpoCache>();
            cache.Setup(p => p.Get(It.IsAny<string>(), It.IsAny<Func<IpoAppContext, ecMaskItem>>()))
                .Returns((string key, Func<IpoAppContext, ecMaskItem> get) => get(appContext.Object));
            appContext.Setup(p => p.Db).Returns(db.Object);
            appContext.Setup(p => p.Cache).Returns(cache.Object);

            return new ecCodeMasksBase(appContext.Object).GetMasterMaskCode("MASK1");
        }

        [Fact]
        public void MaskAndNullTextComeFromTheParts()
        {
            ecMaskItem mask = MaskOf(
                new object[] { 1, "<static>", 2, "CU " },
                new object[] { 2, "<.>", 1, null },
                new object[] { 3, "<numeric>", 3, null },
                new object[] { 4, "<autoinc>", 4, null });

            Assert.Equal(@"CU\.\p{N}{3}\?{4}", mask.Mask);
            Assert.Equal("CU.___????", mask.MaskNullText);
            Assert.Matches("^" + mask.Mask + "$", "CU.123????");
            Assert.True(mask.IsEditable);
        }

        [Fact]
        public void CustomPartsAreStarsAndLeaveTheCodeNotEditable()
        {
            ecMaskItem mask = MaskOf(
                new object[] { 1, "<category>", 2, null },
                new object[] { 2, "<,>", 1, null },
                new object[] { 3, "<autoinc>", 3, null });

            Assert.Equal(@"\*{2}\,\?{3}", mask.Mask);
            Assert.Equal("**,???", mask.MaskNullText);
            Assert.False(mask.IsEditable);
        }
    }
}
