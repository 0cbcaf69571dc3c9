/*
 * Plain data holders for one e-mail message's header details and for one attachment's name and
 * path. Every property only stores and returns its backing field, with no checks or conversion.
 */
using LumiSoft.Net.Mime;

namespace ValleTro
{
    /// <summary>
    /// Nothing is filled in on construction. The strings and mimedata start null, no starts at 0,
    /// and Att and Mail start false until a caller sets them.
    /// </summary>
    public class clsMessageHeader
    {
        private int _no;
        private string _cPath;
        private bool _Att;
        private bool _Mail;
        private string _From;
        private string _Subject;
        private string _Date;
        /// <summary>
        /// Holds a LumiSoft Mime object next to the header strings. The class never fills From,
        /// Subject, Date or the recipient fields from it, so whoever sets it must set those too.
        /// </summary>
        private Mime _mimedata;

        private string _szTo;
        private string _szBcc;
        private string _szCc;


        public int no
        {
            get { return _no; }
            set { _no = value; }
        }

        public string cPath
        {
            get { return _cPath; }
            set { _cPath = value; }
        }

        public bool Att
        {
            get { return _Att; }
            set { _Att = value; }
        }

        public bool Mail
        {
            get { return _Mail; }
            set { _Mail = value; }
        }

        public string From
        {
            get { return _From; }
            set { _From = value; }
        }

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        /// <summary>
        /// Date is kept as text exactly as it was set, with no parsing or format rule applied here.
        /// </summary>
        public string Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        public Mime mimedata
        {
            get { return _mimedata; }
            set { _mimedata = value; }
        }

        public string szTo
        {
            get { return _szTo; }
            set { _szTo = value; }
        }

        public string szBcc
        {
            get { return _szBcc; }
            set { _szBcc = value; }
        }

        public string szCc
        {
            get { return _szCc; }
            set { _szCc = value; }
        }
    }
    /// <summary>
    /// Holds a single attachment entry rather than a collection: a display name and a separate file
    /// path, both null until set.
    /// </summary>
    public class AttachmentList
    {
        private string _fileName;
        private string _filepath;

        public string fileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public string filepath
        {
            get { return _filepath; }
            set { _filepath = value; }
        }

    }
}
