using NUnit.Framework;
using ProdEhllapi;

namespace ProdEhllapi.Tests
{
    [TestFixture]
    public class EhllapiFunctionsTests
    {
        private EhllapiFunctions _session;

        [SetUp]
        public void Connect()
        {
            _session = new EhllapiFunctions('A');
            Assert.AreEqual(0, _session.ConnectPS());
        }

        [TearDown]
        public void Disconnect()
        {
            _session.DisconnectPS();
        }

        [Test]
        public void LogsOnThroughTheUserIdField()
        {
            Assert.AreEqual(5, _session.CopyStringtoField(6, 16, "ALICE"));
            Assert.AreEqual(0, _session.SendKey("@E"));
            Assert.AreEqual("ALICE   ", _session.CopyFieldtoString(6, 16));
            StringAssert.Contains("WELCOME ALICE", _session.CopyPS().ToString());
            Assert.AreEqual(_session.ConvertToPSPosition(24, 2), _session.SearchPS("WELCOME ALICE"));
            Assert.AreEqual(0, _session.DisconnectPS());
            Assert.AreEqual(1, _session.DisconnectPS());
        }

        [Test]
        public void PositionsAtTheRowsLastColumn()
        {
            Assert.AreEqual(new[] { 1, 80 }, _session.ConvertToRowCol(80));
            Assert.AreEqual(new[] { 2, 1 }, _session.ConvertToRowCol(81));
            Assert.AreEqual(80, _session.ConvertToPSPosition(1, 80));
        }

        [Test]
        public void UnknownSessionIsRefused()
        {
            EhllapiFunctions unknown = new EhllapiFunctions('Z');
            Assert.AreEqual(1, unknown.ConnectPS());
            Assert.AreEqual("Z", unknown.QueryWindowCoordinates());
        }

        [Test]
        public void ProtectedPositionRefusesText()
        {
            Assert.AreEqual(5, _session.CopyStringtoPS("X", 6, 2));
            Assert.AreEqual(5, _session.CopyStringtoField(6, 2, "X"));
            _session.SetCursor(6, 2);
            Assert.AreEqual(5, _session.SendKey("X"));
            Assert.AreEqual(0, _session.CopyStringtoPS("BOB", 6, 16));
        }

        [Test]
        public void MissingTextIsNotFound()
        {
            Assert.AreEqual(-1, _session.SearchPS("NOBODY"));
            Assert.AreEqual(0, _session.SearchField(1, 2, "NOBODY"));
            Assert.AreEqual(30, _session.SearchField(1, 2, "EHLLAPI"));
        }

        [Test]
        public void HostUpdateIsReportedOnceAfterEnter()
        {
            Assert.AreEqual(0, _session.QueryHostUpdate());
            _session.SendKey("@E");
            Assert.AreEqual(22, _session.QueryHostUpdate());
            Assert.AreEqual(0, _session.QueryHostUpdate());
        }

        [Test]
        public void OtherFunctionsAnswer()
        {
            Assert.AreEqual(416, _session.QueryCursorLocation());
            Assert.AreEqual(416, _session.FindFieldPosition());
            Assert.AreEqual(8, _session.FindFieldLength(6, 20));
            Assert.AreEqual(0xC0, _session.QueryFieldAttribute('A', 6, 16));
            Assert.AreEqual(0, _session.SetCursor(1, 2));
            Assert.AreEqual(0xE0, _session.QueryFieldAttribute('A', 1, 2));
            Assert.AreEqual(7, _session.SetCursor(25, 1));
            StringAssert.StartsWith("ASESSIONAD", _session.QuerySessionStatus().ToString());
            StringAssert.StartsWith("A(", _session.QueryWindowCoordinates());
            Assert.AreEqual(0, _session.Pause(1));
            Assert.AreEqual(0, _session.Wait() + _session.Reserve() + _session.Release() + _session.ResetSystem());
            Assert.AreEqual(0, _session.LockPsapi(true) + _session.LockWindowServicesApi(true));
            Assert.AreEqual(0, _session.ConnectWindowServices() + _session.DisconnectWindowService());
            Assert.AreEqual(0, _session.StartHostNotification() + _session.StopHostNotification());
        }
    }
}
