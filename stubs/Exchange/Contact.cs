// Stand-in for Microsoft.Exchange.WebServices.Data (Contact, PhysicalAddressEntry, EmailAddress, the address,
// e-mail and phone dictionaries and their keys, FileAsMapping): keeps the mailbox on disk under a local root
// folder; nothing leaves this machine. A saved contact is a vCard (.vcf) file in its folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum FileAsMapping
    {
        SurnameCommaGivenName,
        LastCommaFirst,
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other,
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3,
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        Isdn,
        MobilePhone,
        OtherTelephone,
        Pager,
        PrimaryPhone,
        RadioPhone,
        Telex,
        TtyTddPhone,
    }

    public sealed class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryOrRegion { get; set; }
        public string PostalCode { get; set; }
    }

    public sealed class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    /// <summary>A contact's addresses by key.</summary>
    public sealed class PhysicalAddressDictionary
    {
        internal readonly SortedDictionary<PhysicalAddressKey, PhysicalAddressEntry> Entries = new SortedDictionary<PhysicalAddressKey, PhysicalAddressEntry>();

        internal PhysicalAddressDictionary()
        {
        }

        public PhysicalAddressEntry this[PhysicalAddressKey key]
        {
            get { return Entries.TryGetValue(key, out var entry) ? entry : null; }
            set { if (value == null) Entries.Remove(key); else Entries[key] = value; }
        }
    }

    /// <summary>A contact's e-mail addresses by key.</summary>
    public sealed class EmailAddressDictionary
    {
        internal readonly SortedDictionary<EmailAddressKey, EmailAddress> Entries = new SortedDictionary<EmailAddressKey, EmailAddress>();

        internal EmailAddressDictionary()
        {
        }

        public EmailAddress this[EmailAddressKey key]
        {
            get { return Entries.TryGetValue(key, out var entry) ? entry : null; }
            set { if (value == null) Entries.Remove(key); else Entries[key] = value; }
        }
    }

    /// <summary>A contact's phone numbers by key.</summary>
    public sealed class PhoneNumberDictionary
    {
        internal readonly SortedDictionary<PhoneNumberKey, string> Entries = new SortedDictionary<PhoneNumberKey, string>();

        internal PhoneNumberDictionary()
        {
        }

        public string this[PhoneNumberKey key]
        {
            get { return Entries.TryGetValue(key, out var number) ? number : null; }
            set { if (string.IsNullOrEmpty(value)) Entries.Remove(key); else Entries[key] = value; }
        }
    }

    /// <summary>A contact; saved as a vCard 3.0 file.</summary>
    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service)
        {
        }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public FileAsMapping FileAsMapping { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string Profession { get; set; }
        public string Manager { get; set; }
        public string AssistantName { get; set; }
        public string OfficeLocation { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public PhysicalAddressDictionary PhysicalAddresses { get; } = new PhysicalAddressDictionary();
        public EmailAddressDictionary EmailAddresses { get; } = new EmailAddressDictionary();
        public PhoneNumberDictionary PhoneNumbers { get; } = new PhoneNumberDictionary();

        internal override string FileExtension => ".vcf";

        internal override void WriteTo(Stream stream)
        {
            var w = new TextFileWriter();
            w.Line("BEGIN:VCARD");
            w.Line("VERSION:3.0");
            w.Line("FN:" + TextFileWriter.Escape(FormattedName()));
            w.Line("N:" + TextFileWriter.Join(Surname, GivenName, MiddleName, null, null));
            w.Property("NICKNAME", NickName);
            w.Property("X-MS-INITIALS", Initials);
            w.Property("X-MS-FILE-AS", FileAs());
            if (!string.IsNullOrEmpty(CompanyName) || !string.IsNullOrEmpty(Department))
                w.Line("ORG:" + TextFileWriter.Join(CompanyName, Department));
            w.Property("TITLE", JobTitle);
            w.Property("ROLE", Profession);
            w.Property("X-MS-MANAGER", Manager);
            w.Property("X-MS-ASSISTANT", AssistantName);
            w.Property("X-MS-OFFICE-LOCATION", OfficeLocation);
            w.Property("X-MS-SPOUSE", SpouseName);
            w.Property("URL;TYPE=WORK", BusinessHomePage);
            foreach (var pair in PhysicalAddresses.Entries)
            {
                PhysicalAddressEntry a = pair.Value;
                if (string.IsNullOrEmpty(a.Street) && string.IsNullOrEmpty(a.City) && string.IsNullOrEmpty(a.State)
                    && string.IsNullOrEmpty(a.PostalCode) && string.IsNullOrEmpty(a.CountryOrRegion))
                    continue;
                string type = pair.Key == PhysicalAddressKey.Business ? "WORK" : pair.Key == PhysicalAddressKey.Home ? "HOME" : "X-OTHER";
                w.Line("ADR;TYPE=" + type + ":" + TextFileWriter.Join(null, null, a.Street, a.City, a.State, a.PostalCode, a.CountryOrRegion));
            }
            foreach (var pair in EmailAddresses.Entries)
            {
                if (string.IsNullOrEmpty(pair.Value.Address)) continue;
                w.Line("EMAIL;TYPE=INTERNET:" + TextFileWriter.Escape(pair.Value.Address));
                if (!string.IsNullOrEmpty(pair.Value.Name))
                    w.Line("X-MS-EMAIL-NAME;TYPE=" + pair.Key.ToString().ToUpperInvariant() + ":" + TextFileWriter.Escape(pair.Value.Name));
            }
            foreach (var pair in PhoneNumbers.Entries)
                w.Line("TEL;TYPE=" + PhoneType(pair.Key) + ":" + TextFileWriter.Escape(pair.Value));
            w.Property("NOTE", BodyText);
            w.Line("END:VCARD");
            w.WriteTo(stream);
        }

        private string FormattedName()
        {
            if (!string.IsNullOrEmpty(DisplayName)) return DisplayName;
            string joined = string.Join(" ", new[] { GivenName, MiddleName, Surname }).Trim();
            while (joined.Contains("  ")) joined = joined.Replace("  ", " ");
            if (joined.Length > 0) return joined;
            return CompanyName ?? "";
        }

        private string FileAs()
        {
            // Both mappings the callers use file a contact as "Surname, GivenName".
            if (string.IsNullOrEmpty(Surname)) return GivenName;
            if (string.IsNullOrEmpty(GivenName)) return Surname;
            return Surname + ", " + GivenName;
        }

        private static string PhoneType(PhoneNumberKey key)
        {
            switch (key)
            {
                case PhoneNumberKey.BusinessPhone:
                case PhoneNumberKey.BusinessPhone2: return "WORK,VOICE";
                case PhoneNumberKey.HomePhone:
                case PhoneNumberKey.HomePhone2: return "HOME,VOICE";
                case PhoneNumberKey.BusinessFax: return "WORK,FAX";
                case PhoneNumberKey.HomeFax: return "HOME,FAX";
                case PhoneNumberKey.MobilePhone: return "CELL";
                case PhoneNumberKey.CarPhone: return "CAR";
                case PhoneNumberKey.Pager: return "PAGER";
                case PhoneNumberKey.Isdn: return "ISDN";
                case PhoneNumberKey.PrimaryPhone: return "PREF,VOICE";
                default: return "X-" + key.ToString().ToUpperInvariant();
            }
        }
    }
}
