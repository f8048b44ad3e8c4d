/*
 * Drives GrantDelinquencyExtensionApplet through the host's steps. Start writes a one-record
 * store, points DataDirectory at its folder, starts the applet and returns the registered
 * component. Assertions check each call's result, the ExtensionDays attribute read back from the
 * file and the command strings the applet queued for the client. The collections and lien keys
 * written by Start decide which dialog title is expected.
 */
namespace Welririx.Billing.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Welririx.Core;
    using Xunit;

    /// <summary>
    /// Runs the applet as the host does, each test on its own record with key 7 and 5 days.
    /// </summary>
    public class GrantDelinquencyExtensionAppletTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named folder
        /// and store file.
        /// </summary>
        private readonly string m_sStorePath = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName, "AccountDelinquency.xml");
        private readonly GrantDelinquencyExtensionApplet m_oApplet = new GrantDelinquencyExtensionApplet();

        private IAccountDelinquency Start(int nCollectionsKey, int nAddressLienKey, int nParcelLienKey)
        {
            File.WriteAllText(m_sStorePath, string.Format("<All><D Key='7' CollectionsKey='{0}' AddressLienKey='{1}' ParcelLienKey='{2}' ExtensionDays='5'/></All>", nCollectionsKey, nAddressLienKey, nParcelLienKey));
            // DataDirectory is AppDomain-wide, so it is set again on every start to point at this
            // test's folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", Path.GetDirectoryName(m_sStorePath));
            m_oApplet.Start();
            return (IAccountDelinquency)m_oApplet.CompList.GetByID("AccountDelinquency");
        }

        private IAccountDelinquency Open(int nDays)
        {
            // Tests using Open check only later commands and the stored days, so the keys are left
            // at zero.
            IAccountDelinquency oAccountDelinquency = Start(0, 0, 0);
            m_oApplet.InitView(7);
            oAccountDelinquency.ExtensionDays = nDays;
            return oAccountDelinquency;
        }

        private void AssertStoredAndLast(int nDays, string sCommand)
        {
            // Reads the days from the file rather than the component, so it shows what was
            // actually saved.
            Assert.Equal(nDays, (int)XElement.Load(m_sStorePath).Element("D").Attribute("ExtensionDays"));
            Assert.Equal(sCommand, m_oApplet.ClientCommands.Last());
        }

        /// <summary>
        /// The cases tie the title to the key values. For example, collections 2 with address lien
        /// 3 expects the collections title, while collections 1 with parcel lien 2 expects the lien
        /// title. Every case expects the same 336x375 page at the web root.
        /// </summary>
        [Theory]
        [InlineData(2, 3, 0, "Grant Collections Extension")]
        [InlineData(0, 2, 0, "Grant Lien Extension")]
        [InlineData(1, 0, 2, "Grant Lien Extension")]
        [InlineData(1, 1, 1, "Grant Delinquency Extension")]
        public void InitViewOpensTheDialogWithItsTitle(int nCollectionsKey, int nAddressLienKey, int nParcelLienKey, string sTitle)
        {
            Start(nCollectionsKey, nAddressLienKey, nParcelLienKey);
            Assert.True(m_oApplet.InitView(7).IsSuccess);
            Assert.Equal(new[] { "OpenModalWindow /GrantDelinquencyExtension.aspx 336x375 " + sTitle }, m_oApplet.ClientCommands);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(999)]
        public void OnClickSaveGrantsAndStoresTheDays(int nDays)
        {
            Open(nDays);
            Assert.True(m_oApplet.OnClickSave().IsSuccess);
            AssertStoredAndLast(nDays, "CloseModalView");
        }

        [Fact]
        public void OnClickCloseCancelsAndStoresNothing()
        {
            Open(30);
            Assert.True(m_oApplet.OnClickClose().IsSuccess);
            // The 30 entered in the dialog is dropped: the file keeps 5 and the close carries
            // Cancel.
            AssertStoredAndLast(5, "CloseModalView Cancel");
        }

        [Theory]
        [InlineData(-1)]
        [InlineData(1000)]
        public void OnClickSaveWarnsOutsideTheRangeAndStaysOpen(int nDays)
        {
            // -1 and 1000 lie just outside the range. Save still reports success, but it stores
            // nothing and queues a warning instead of a close, leaving the dialog open.
            Open(nDays);
            Assert.True(m_oApplet.OnClickSave().IsSuccess);
            AssertStoredAndLast(5, "MessageBox Warning Extension days must be within 0 - 999.");
        }

        [Fact]
        public void NothingOpensForAnUnregisteredComponentOrAnUnknownKey()
        {
            // Before Start nothing is registered, so both calls give Retry. After Start, key 8 has
            // no record, which gives the no-data result, and no command is queued.
            Assert.Equal(ResultSeverity.Retry, m_oApplet.InitView(7).Severity);
            Assert.Equal(ResultSeverity.Retry, m_oApplet.OnClickSave().Severity);
            Start(2, 0, 0);
            Assert.True(m_oApplet.InitView(8).IsNoDataFound);
            Assert.Empty(m_oApplet.ClientCommands);
        }

        [Fact]
        public void OnClickSaveWithTheRecordGoneClosesWhenUnchangedAndCancelsAFailedGrant()
        {
            IAccountDelinquency oAccountDelinquency = Open(5);
            // Empties the store after the view has loaded. Unchanged days (5) still close without
            // a write, while changed days reach the missing record, fail and close with Cancel.
            File.WriteAllText(m_sStorePath, "<All/>");
            Assert.True(m_oApplet.OnClickSave().IsSuccess);
            Assert.Equal("CloseModalView", m_oApplet.ClientCommands.Last());
            oAccountDelinquency.ExtensionDays = 30;
            Assert.Equal(ResultSeverity.Failure, m_oApplet.OnClickSave().Severity);
            Assert.Equal("CloseModalView Cancel", m_oApplet.ClientCommands.Last());
        }
    }
}
