// Stand-in for Aspose.Email (a paid library): the Outlook item types of Aspose.Email.Mapi (contact,
// calendar, task, attachment) as plain objects whose properties keep what is set; written with MimeKit,
// which finds the vCard / iCalendar part a MapiMessage.ToMapiMessageItem() reads them from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public class MapiAttachment
    {
        public string FileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }

    public class MapiCalendar : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();
    }

    public class MapiTask : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();
    }

    public class MapiContact : IMapiMessageItem
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; set; } = new MapiContactPersonalInfoPropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; set; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; set; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet();
    }

    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
        public string Assistant { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string BusinessHomePage { get; set; }
        public string PersonalHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress HomeAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress WorkAddress { get; set; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress OtherAddress { get; set; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostOfficeBox { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    // Reads the Outlook item a MIME message carries: an iCalendar part (VEVENT -> MapiCalendar,
    // VTODO -> MapiTask) or a vCard part (MapiContact). Other messages stay MapiMessages.
    internal static class MapiItemReader
    {
        public static IMapiMessageItem Read(MapiMessage message)
        {
            MimeMessage mime = message.Mime;
            foreach (MimePart part in mime.BodyParts.OfType<MimePart>())
            {
                if (part.ContentType.IsMimeType("text", "calendar"))
                {
                    IMapiMessageItem item = ReadCalendar(message, part);
                    if (item != null)
                        return item;
                }
                else if (part.ContentType.IsMimeType("text", "vcard") || part.ContentType.IsMimeType("text", "x-vcard"))
                {
                    return ReadContact(message, part);
                }
            }
            return message;
        }

        private static IMapiMessageItem ReadCalendar(MapiMessage message, MimePart part)
        {
            List<Line> lines = Unfold(Text(part));
            int begin = lines.FindIndex(l => l.Name == "BEGIN" && (l.Value == "VEVENT" || l.Value == "VTODO"));
            if (begin < 0)
                return null;
            string kind = lines[begin].Value;
            var props = new Dictionary<string, string>();
            for (int i = begin + 1; i < lines.Count && !(lines[i].Name == "END" && lines[i].Value == kind); i++)
            {
                if (lines[i].Name == "BEGIN")   // a nested VALARM etc.: skip it
                {
                    string nested = lines[i].Value;
                    while (i < lines.Count && !(lines[i].Name == "END" && lines[i].Value == nested))
                        i++;
                    continue;
                }
                if (!props.ContainsKey(lines[i].Name))
                    props[lines[i].Name] = lines[i].Value;
            }
            string subject = Unescape(Get(props, "SUMMARY")) ?? message.Subject;
            string body = Unescape(Get(props, "DESCRIPTION")) ?? message.Body;
            if (kind == "VEVENT")
            {
                var calendar = new MapiCalendar
                {
                    Subject = subject,
                    Body = body,
                    Location = Unescape(Get(props, "LOCATION")) ?? "",
                    StartDate = ParseDate(Get(props, "DTSTART")),
                    EndDate = ParseDate(Get(props, "DTEND")),
                };
                calendar.Attachments.AddRange(Attachments(message.Mime, part));
                return calendar;
            }
            var task = new MapiTask
            {
                Subject = subject,
                Body = body,
                StartDate = ParseDate(Get(props, "DTSTART")),
                DueDate = ParseDate(Get(props, "DUE")),
            };
            task.Attachments.AddRange(Attachments(message.Mime, part));
            return task;
        }

        private static MapiContact ReadContact(MapiMessage message, MimePart part)
        {
            var contact = new MapiContact { Subject = message.Subject, Body = message.Body };
            int emails = 0;
            foreach (Line line in Unfold(Text(part)))
            {
                string[] f = SplitFields(line.Value);
                string types = line.Params.ToUpperInvariant();
                switch (line.Name)
                {
                    case "FN":
                        contact.NameInfo.DisplayName = Unescape(line.Value);
                        break;
                    case "N":
                        contact.NameInfo.Surname = Field(f, 0);
                        contact.NameInfo.GivenName = Field(f, 1);
                        contact.NameInfo.MiddleName = Field(f, 2);
                        break;
                    case "NICKNAME":
                        contact.NameInfo.Nickname = Unescape(line.Value);
                        break;
                    case "ORG":
                        contact.ProfessionalInfo.CompanyName = Field(f, 0);
                        contact.ProfessionalInfo.DepartmentName = Field(f, 1);
                        break;
                    case "TITLE":
                        contact.ProfessionalInfo.Title = Unescape(line.Value);
                        break;
                    case "ROLE":
                        contact.ProfessionalInfo.Profession = Unescape(line.Value);
                        break;
                    case "NOTE":
                        contact.Body = Unescape(line.Value);
                        break;
                    case "URL":
                        if (types.Contains("WORK"))
                            contact.PersonalInfo.BusinessHomePage = Unescape(line.Value);
                        else
                            contact.PersonalInfo.PersonalHomePage = Unescape(line.Value);
                        break;
                    case "EMAIL":
                        MapiContactElectronicAddress email = emails == 0 ? contact.ElectronicAddresses.Email1
                            : emails == 1 ? contact.ElectronicAddresses.Email2
                            : emails == 2 ? contact.ElectronicAddresses.Email3 : null;
                        if (email != null)
                        {
                            email.EmailAddress = Unescape(line.Value);
                            email.DisplayName = contact.NameInfo.DisplayName;
                            emails++;
                        }
                        break;
                    case "TEL":
                        string number = Unescape(line.Value);
                        if (types.Contains("FAX"))
                        {
                            if (types.Contains("HOME"))
                                contact.ElectronicAddresses.HomeFax.FaxNumber = number;
                            else
                                contact.ElectronicAddresses.BusinessFax.FaxNumber = number;
                        }
                        else if (types.Contains("CELL"))
                            contact.Telephones.MobileTelephoneNumber = number;
                        else if (types.Contains("PAGER"))
                            contact.Telephones.PagerTelephoneNumber = number;
                        else if (types.Contains("CAR"))
                            contact.Telephones.CarTelephoneNumber = number;
                        else if (types.Contains("ISDN"))
                            contact.Telephones.IsdnNumber = number;
                        else if (types.Contains("WORK"))
                            contact.Telephones.BusinessTelephoneNumber = number;
                        else if (types.Contains("HOME"))
                            contact.Telephones.HomeTelephoneNumber = number;
                        else if (types.Contains("PREF"))
                            contact.Telephones.PrimaryTelephoneNumber = number;
                        else
                            contact.Telephones.OtherTelephoneNumber = number;
                        break;
                    case "ADR":
                        MapiContactPhysicalAddress address = types.Contains("HOME") ? contact.PhysicalAddresses.HomeAddress
                            : types.Contains("WORK") ? contact.PhysicalAddresses.WorkAddress
                            : contact.PhysicalAddresses.OtherAddress;
                        address.PostOfficeBox = Field(f, 0);
                        address.Street = Field(f, 2);
                        address.City = Field(f, 3);
                        address.StateOrProvince = Field(f, 4);
                        address.PostalCode = Field(f, 5);
                        address.Country = Field(f, 6);
                        address.Address = string.Join(", ", f.Select(Unescape).Where(s => s.Length > 0));
                        break;
                }
            }
            if (string.IsNullOrEmpty(contact.Subject))
                contact.Subject = contact.NameInfo.DisplayName;
            return contact;
        }

        private static IEnumerable<MapiAttachment> Attachments(MimeMessage mime, MimePart itemPart)
        {
            foreach (MimePart part in mime.Attachments.OfType<MimePart>())
            {
                if (ReferenceEquals(part, itemPart) || part.Content == null)
                    continue;
                using (var data = new MemoryStream())
                {
                    part.Content.DecodeTo(data);
                    yield return new MapiAttachment { FileName = part.FileName ?? "attachment", BinaryData = data.ToArray() };
                }
            }
        }

        private struct Line
        {
            public string Name, Params, Value;
        }

        private static string Text(MimePart part)
        {
            return part is TextPart text ? text.Text : "";
        }

        // RFC 5545 / 6350 content lines: folded lines continue with a space or tab; NAME;PARAMS:VALUE.
        private static List<Line> Unfold(string text)
        {
            var raw = new List<string>();
            foreach (string l in text.Replace("\r\n", "\n").Split('\n'))
            {
                if ((l.StartsWith(" ") || l.StartsWith("\t")) && raw.Count > 0)
                    raw[raw.Count - 1] += l.Substring(1);
                else if (l.Length > 0)
                    raw.Add(l);
            }
            var lines = new List<Line>();
            foreach (string l in raw)
            {
                int colon = l.IndexOf(':');
                if (colon < 0)
                    continue;
                string head = l.Substring(0, colon);
                int semi = head.IndexOf(';');
                string name = (semi < 0 ? head : head.Substring(0, semi)).Trim().ToUpperInvariant();
                int dot = name.IndexOf('.');   // vCard groups: item1.EMAIL
                if (dot >= 0)
                    name = name.Substring(dot + 1);
                lines.Add(new Line { Name = name, Params = semi < 0 ? "" : head.Substring(semi + 1), Value = l.Substring(colon + 1) });
            }
            return lines;
        }

        private static string Get(Dictionary<string, string> props, string name)
        {
            return props.TryGetValue(name, out string value) ? value : null;
        }

        private static string[] SplitFields(string value)
        {
            var fields = new List<string>();
            var current = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    current.Append(value[i]).Append(value[++i]);
                }
                else if (value[i] == ';')
                {
                    fields.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(value[i]);
                }
            }
            fields.Add(current.ToString());
            return fields.ToArray();
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? Unescape(fields[index]) : "";
        }

        private static string Unescape(string value)
        {
            if (value == null)
                return null;
            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    char c = value[++i];
                    sb.Append(c == 'n' || c == 'N' ? '\n' : c);
                }
                else
                {
                    sb.Append(value[i]);
                }
            }
            return sb.ToString();
        }

        private static DateTime ParseDate(string value)
        {
            if (string.IsNullOrEmpty(value))
                return DateTime.MinValue;
            value = value.Trim();
            var styles = DateTimeStyles.None;
            if (value.EndsWith("Z", StringComparison.Ordinal))
            {
                value = value.Substring(0, value.Length - 1);
                styles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
            }
            string[] formats = { "yyyyMMdd'T'HHmmss", "yyyyMMdd'T'HHmm", "yyyyMMdd" };
            if (DateTime.TryParseExact(value, formats, CultureInfo.InvariantCulture, styles, out DateTime date))
                return styles == DateTimeStyles.None ? date : date.ToLocalTime();
            return DateTime.MinValue;
        }
    }
}
