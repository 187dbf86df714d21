/*
 * NUnit tests against a live EHLLAPI session 'A', which SetUp connects before each test. They pin
 * the return codes and screen answers expected for a screen with an 8-character field at row 6,
 * column 16. Positions are 1-based on 80-column rows: ConvertToRowCol(80) gives row 1, column 80.
 */
using NUnit.Framework;

namespace ProdEhllapi.Tests
{
    [TestFixture]
    public class EhllapiFunctionsTests
    {
        /// <summary>
        /// NUnit uses one fixture instance for these tests by default, so this session is shared by
        /// all of them.
        /// </summary>
        private readonly EhllapiFunctions _session = new EhllapiFunctions('A');

        [SetUp]
        public void Connect()
        {
            Assert.AreEqual(0, _session.ConnectPS());
        }

        [Test]
        public void LogsOnThroughTheUserIdField()
        {
            Assert.AreEqual(5, _session.CopyStringtoField(6, 16, "ALICE"));
            Assert.AreEqual(0, _session.SendKey("@E"));
            Assert.AreEqual("ALICE   ", _session.CopyFieldtoString(6, 16));
            // 1842 is row 24, column 2: (1842 - 1) / 80 leaves 23 full rows and a remainder of 1.
            Assert.AreEqual(1842, _session.SearchPS("WELCOME ALICE"));
            StringAssert.Contains("WELCOME ALICE", _session.CopyPS().ToString());
            Assert.AreEqual(22, _session.QueryHostUpdate());
            Assert.AreEqual(0, _session.QueryHostUpdate());
            Assert.AreEqual(0, _session.DisconnectPS());
        }

        [Test]
        public void RefusesWhatIsNotThere()
        {
            Assert.AreEqual(new[] { 1, 80 }, _session.ConvertToRowCol(80));
            Assert.AreEqual(1, new EhllapiFunctions('Z').ConnectPS());
            Assert.AreEqual(5, _session.CopyStringtoPS("X", 6, 2));
            Assert.AreEqual(new[] { -1, -1, -1 }, new[] { _session.SearchPS("NOBODY"), _session.SearchField(6, 16, "NOBODY"), _session.SearchField("NOBODY") });
        }

        [Test]
        public void AnswersEachOtherFunction()
        {
            // 416 is row 6, column 16 by the same arithmetic ((416 - 1) / 80 = 5, remainder 15),
            // so it is the field whose length is 8.
            Assert.AreEqual(new[] { 416, 8, 0xC0 }, new[] { _session.FindFieldPosition(), _session.FindFieldLength(6, 16), _session.QueryFieldAttribute('A', 6, 16) });
            StringAssert.StartsWith("ASESSIONAD", _session.QuerySessionStatus().ToString());
            Assert.AreEqual("A(\0\0\0\x1e\0\0\0\xa8\x02\0\0\xfe\x01\0\0", _session.QueryWindowCoordinates());
            Assert.AreEqual(0, _session.SetCursor(1, 2) + _session.Pause(1) + _session.Wait() + _session.Reserve() + _session.Release()
                + _session.ResetSystem() + _session.LockPsapi(true) + _session.LockWindowServicesApi(true) + _session.ConnectWindowServices()
                + _session.DisconnectWindowService() + _session.StartHostNotification() + _session.StopHostNotification());
        }
    }
}
