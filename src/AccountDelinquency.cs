/*
 * Defines the delinquency contract and an implementation backed by one XML file. LoadByKey finds
 * the record whose Key attribute equals AccountDelinquencyKey and copies its collections key, lien
 * keys and extension days. GrantExtension loads the file again, writes the days onto that record
 * and saves it. IsDirty compares the current days with the value last loaded or saved.
 * AccountDelinquencyKey must be set before either call, since both search by it.
 */
namespace Welririx.Billing
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    using Welririx.Core;

    public interface IAccountDelinquency
    {
        int AccountDelinquencyKey { get; set; }
        Collections Collections { get; }
        Lien AddressLien { get; }
        Lien ParcelLien { get; }
        int ExtensionDays { get; set; }
        Result LoadByKey();
        bool IsDirty();
        Result GrantExtension(int nDays);
    }

    public class Collections
    {
        public int CollectionsKey;
    }

    public class Lien
    {
        public int LienKey;
    }

    /// <summary>
    /// Account delinquency, stored in AccountDelinquency.xml in the DataDirectory.
    /// </summary>
    public class AccountDelinquency : IAccountDelinquency
    {
        /// <summary>
        /// Baseline for IsDirty. For example, if 5 is loaded and then ExtensionDays is set to 30,
        /// the object is dirty; after GrantExtension(30) both hold 30 and it is clean again.
        /// </summary>
        private int m_nStoredExtensionDays;

        public int AccountDelinquencyKey { get; set; }
        public Collections Collections { get; } = new Collections();
        public Lien AddressLien { get; } = new Lien();
        public Lien ParcelLien { get; } = new Lien();
        public int ExtensionDays { get; set; }

        /// <returns>The no-data result when no record has the key.</returns>
        public Result LoadByKey()
        {
            XElement oRecord = FindRecord(XDocument.Load(StorePath));
            if (oRecord == null)
            {
                return new Result(this, 0, ResultSeverity.NoDataFound, "No account delinquency " + AccountDelinquencyKey);
            }

            // Each of these attributes must be present and hold an integer, or the explicit
            // XAttribute cast throws.
            Collections.CollectionsKey = (int)oRecord.Attribute("CollectionsKey");
            AddressLien.LienKey = (int)oRecord.Attribute("AddressLienKey");
            ParcelLien.LienKey = (int)oRecord.Attribute("ParcelLienKey");
            // Assigning both here makes IsDirty false straight after a load.
            ExtensionDays = m_nStoredExtensionDays = (int)oRecord.Attribute("ExtensionDays");
            return Result.Success;
        }

        public bool IsDirty()
        {
            return ExtensionDays != m_nStoredExtensionDays;
        }

        /// <summary>
        /// Stores the days on the delinquency's record.
        /// </summary>
        public Result GrantExtension(int nDays)
        {
            XDocument oStore = XDocument.Load(StorePath);
            // The file is read again here rather than reusing what LoadByKey saw. A record removed
            // since loading therefore gives the failure result with code 1, and nothing is
            // written.
            XElement oRecord = FindRecord(oStore);
            if (oRecord == null)
            {
                return new Result(this, 1, ResultSeverity.Failure, "Account delinquency " + AccountDelinquencyKey + " is gone");
            }

            oRecord.SetAttributeValue("ExtensionDays", nDays);
            oStore.Save(StorePath);
            // Set only after Save returns, so if saving throws, IsDirty still reports the change.
            ExtensionDays = m_nStoredExtensionDays = nDays;
            return Result.Success;
        }

        private static string StorePath
        {
            get { return Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), "AccountDelinquency.xml"); }
        }

        private XElement FindRecord(XDocument oStore)
        {
            // The Key cast runs on each child until one matches, so every child checked must carry
            // an integer Key attribute.
            return oStore.Root.Elements().FirstOrDefault(oRecord => (int)oRecord.Attribute("Key") == AccountDelinquencyKey);
        }
    }
}
