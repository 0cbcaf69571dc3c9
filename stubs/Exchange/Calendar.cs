// Stand-in for Microsoft.Exchange.WebServices.Data (Appointment, Task): keeps the mailbox on disk under a
// local root folder; nothing leaves this machine. A saved appointment or task is an iCalendar (.ics) file
// (VEVENT / VTODO) in its folder, attachments inline.
using System;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>A calendar appointment; saved as an .ics file holding one VEVENT.</summary>
    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service)
        {
        }

        public string Subject { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        internal override string FileExtension => ".ics";

        internal override void WriteTo(Stream stream)
        {
            var w = TextFileWriter.BeginCalendar("VEVENT");
            if (Start != default(DateTime)) w.Line("DTSTART" + TextFileWriter.CalendarTime(Start));
            if (End != default(DateTime)) w.Line("DTEND" + TextFileWriter.CalendarTime(End));
            w.Property("SUMMARY", Subject);
            w.Property("LOCATION", Location);
            w.Property("DESCRIPTION", BodyText);
            w.Attachments(Attachments);
            TextFileWriter.EndCalendar(w, "VEVENT");
            w.WriteTo(stream);
        }
    }

    /// <summary>A task; saved as an .ics file holding one VTODO.</summary>
    public class Task : Item
    {
        public Task(ExchangeService service) : base(service)
        {
        }

        public string Subject { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        internal override string FileExtension => ".ics";

        internal override void WriteTo(Stream stream)
        {
            var w = TextFileWriter.BeginCalendar("VTODO");
            if (StartDate.HasValue && StartDate.Value != default(DateTime)) w.Line("DTSTART" + TextFileWriter.CalendarTime(StartDate.Value));
            if (DueDate.HasValue && DueDate.Value != default(DateTime)) w.Line("DUE" + TextFileWriter.CalendarTime(DueDate.Value));
            w.Property("SUMMARY", Subject);
            w.Property("DESCRIPTION", BodyText);
            w.Attachments(Attachments);
            TextFileWriter.EndCalendar(w, "VTODO");
            w.WriteTo(stream);
        }
    }
}
