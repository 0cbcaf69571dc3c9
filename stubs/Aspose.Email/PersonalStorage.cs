// Stand-in for Aspose.Email (a paid library): Aspose.Email.Storage.Pst (PersonalStorage, MessageStore,
// FolderInfo, FolderInfoCollection, FileFormatVersion, StandardIpmFolder), written with MimeKit; the PST
// is this stand-in's own file format, not Outlook's: one file at the .pst path, a journal of records
// (store name, folder added, folder renamed, message added as its MIME text), appended and flushed on
// every change and replayed by FromFile. Only the members the program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Ansi,
        Unicode
    }

    /// <summary>The Outlook folders CreatePredefinedFolder makes (the ones the program asks for).</summary>
    public enum StandardIpmFolder
    {
        Inbox,
        Outbox,
        SentItems,
        DeletedItems,
        Appointments,
        Contacts,
        Journal,
        Notes,
        Tasks
    }

    public sealed class PersonalStorage : IDisposable
    {
        // File layout: the magic, then records. Strings are BinaryWriter's length-prefixed UTF-8.
        //   'S' name                         store display name
        //   'F' id parentId name class       folder added (the root, id 1, is implicit)
        //   'N' id name                      folder renamed
        //   'M' folderId length bytes        message added (MIME)
        private static readonly byte[] Magic = Encoding.ASCII.GetBytes("VTPST1\n");
        private const int RootId = 1;

        private readonly string path;
        private readonly Dictionary<int, FolderInfo> folders = new Dictionary<int, FolderInfo>();
        private FileStream file;        // open for appending when writable, else null
        private BinaryWriter writer;
        private int nextId = RootId + 1;
        private bool disposed;

        private PersonalStorage(string path)
        {
            this.path = path;
            Store = new MessageStore(this, Path.GetFileNameWithoutExtension(path));
            RootFolder = new FolderInfo(this, RootId, null, "", "");
            folders[RootId] = RootFolder;
        }

        public MessageStore Store { get; }

        public FolderInfo RootFolder { get; }

        /// <summary>Creates a new, empty storage file at the path (an existing file is overwritten).</summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var pst = new PersonalStorage(path);
            pst.file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read);
            pst.writer = new BinaryWriter(pst.file, new UTF8Encoding(false));
            pst.writer.Write(Magic);
            pst.Append('S', w => w.Write(pst.Store.DisplayName));
            return pst;
        }

        public static PersonalStorage FromFile(string path)
        {
            return FromFile(path, false);
        }

        /// <summary>Opens a storage file written by this stand-in; writable = further changes are appended.</summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            var pst = new PersonalStorage(path);
            long end;
            using (var input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                end = pst.Replay(input);
            if (writable)
            {
                pst.file = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.Read);
                pst.file.SetLength(end);   // drops a record cut short by an interrupted write
                pst.file.Seek(end, SeekOrigin.Begin);
                pst.writer = new BinaryWriter(pst.file, new UTF8Encoding(false));
            }
            return pst;
        }

        /// <summary>Adds a sub-folder of the root with the folder class of the given standard folder
        /// (or returns the root's sub-folder of that name, if there is one).</summary>
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            return RootFolder.AddSubFolder(name, ContainerClassOf(folder));
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            writer?.Flush();
            file?.Dispose();
            writer = null;
            file = null;
        }

        internal static string ContainerClassOf(StandardIpmFolder folder)
        {
            switch (folder)
            {
                case StandardIpmFolder.Appointments: return "IPF.Appointment";
                case StandardIpmFolder.Contacts: return "IPF.Contact";
                case StandardIpmFolder.Journal: return "IPF.Journal";
                case StandardIpmFolder.Notes: return "IPF.StickyNote";
                case StandardIpmFolder.Tasks: return "IPF.Task";
                default: return "IPF.Note";
            }
        }

        internal FolderInfo NewFolder(FolderInfo parent, string name, string containerClass)
        {
            var folder = new FolderInfo(this, nextId++, parent, name, containerClass);
            Append('F', w => { w.Write(folder.Id); w.Write(parent.Id); w.Write(name); w.Write(containerClass); });
            folders[folder.Id] = folder;
            return folder;
        }

        internal void RenameFolder(FolderInfo folder, string name)
        {
            Append('N', w => { w.Write(folder.Id); w.Write(name); });
        }

        internal void RenameStore(string name)
        {
            Append('S', w => w.Write(name));
        }

        internal void AddMessage(FolderInfo folder, byte[] mime)
        {
            Append('M', w => { w.Write(folder.Id); w.Write(mime.Length); w.Write(mime); });
        }

        private void Append(char kind, Action<BinaryWriter> write)
        {
            lock (folders)
            {
                if (disposed)
                    throw new ObjectDisposedException(nameof(PersonalStorage));
                if (writer == null)
                    throw new InvalidOperationException("The storage " + path + " was opened read-only.");
                writer.Write((byte)kind);
                write(writer);
                writer.Flush();
            }
        }

        // Rebuilds the folder tree from the file; returns the offset after the last whole record.
        private long Replay(FileStream input)
        {
            var reader = new BinaryReader(input, new UTF8Encoding(false));
            byte[] magic = reader.ReadBytes(Magic.Length);
            if (!magic.SequenceEqual(Magic))
                throw new InvalidDataException(path + " is not a storage file of this Aspose.Email stand-in.");
            long end = input.Position;
            try
            {
                while (input.Position < input.Length)
                {
                    char kind = (char)reader.ReadByte();
                    switch (kind)
                    {
                        case 'S':
                            Store.DisplayName = reader.ReadString();
                            break;
                        case 'F':
                            int id = reader.ReadInt32();
                            int parentId = reader.ReadInt32();
                            string name = reader.ReadString();
                            string containerClass = reader.ReadString();
                            FolderInfo parent = folders[parentId];
                            var folder = new FolderInfo(this, id, parent, name, containerClass);
                            folders[id] = folder;
                            parent.Children.Add(folder);
                            nextId = Math.Max(nextId, id + 1);
                            break;
                        case 'N':
                            FolderInfo renamed = folders[reader.ReadInt32()];
                            renamed.Name = reader.ReadString();
                            break;
                        case 'M':
                            FolderInfo target = folders[reader.ReadInt32()];
                            int length = reader.ReadInt32();
                            if (length < 0 || input.Position + length > input.Length)
                                throw new EndOfStreamException();
                            input.Seek(length, SeekOrigin.Current);
                            target.Count++;
                            break;
                        default:
                            throw new InvalidDataException(path + ": unknown record '" + kind + "'.");
                    }
                    end = input.Position;
                }
            }
            catch (EndOfStreamException)
            {
                // the last record was cut short: the storage holds what came before it
            }
            return end;
        }
    }

    /// <summary>The storage's message store; its display name is the store name Outlook shows.</summary>
    public sealed class MessageStore
    {
        private readonly PersonalStorage storage;

        internal MessageStore(PersonalStorage storage, string name)
        {
            this.storage = storage;
            DisplayName = name;
        }

        internal string DisplayName { get; set; }

        public void ChangeDisplayName(string name)
        {
            storage.RenameStore(name ?? "");
            DisplayName = name ?? "";
        }
    }

    public sealed class FolderInfo
    {
        private readonly PersonalStorage storage;
        private readonly FolderInfo parent;

        internal FolderInfo(PersonalStorage storage, int id, FolderInfo parent, string name, string containerClass)
        {
            this.storage = storage;
            this.parent = parent;
            Id = id;
            Name = name;
            ContainerClass = containerClass;
        }

        internal int Id { get; }
        internal string Name { get; set; }
        internal int Count { get; set; }
        internal List<FolderInfo> Children { get; } = new List<FolderInfo>();

        public string DisplayName => Name;

        /// <summary>The folder class: IPF.Note, IPF.Appointment, IPF.Contact, IPF.Task, ...</summary>
        public string ContainerClass { get; }

        /// <summary>The number of messages in this folder (not counting sub-folders).</summary>
        public int ContentCount => Count;

        /// <summary>Adds a mail (IPF.Note) sub-folder, or returns the sub-folder of that name if there is one.</summary>
        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        /// <summary>Adds a sub-folder of the given class, or returns the sub-folder of that name if there is
        /// one (folder names are unique among siblings, case-insensitively, as in Outlook). An empty name is
        /// refused.</summary>
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("A folder name must not be empty.", nameof(name));
            lock (Children)
            {
                FolderInfo existing = Children.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (existing != null)
                    return existing;
                FolderInfo folder = storage.NewFolder(this, name, string.IsNullOrEmpty(containerClass) ? "IPF.Note" : containerClass);
                Children.Add(folder);
                return folder;
            }
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            lock (Children)
                return Children.ToArray();
        }

        public FolderInfoCollection GetSubFolders()
        {
            lock (Children)
                return new FolderInfoCollection(Children.ToList());
        }

        /// <summary>Stores the message's MIME text in this folder.</summary>
        public void AddMessage(MapiMessage message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            byte[] mime;
            using (var ms = new MemoryStream())
            {
                message.Mime.WriteTo(ms);
                mime = ms.ToArray();
            }
            storage.AddMessage(this, mime);
            Count++;
        }

        /// <summary>The folder's path of display names below the root, e.g. \Inbox\Work (the root is \).</summary>
        public string RetrieveFullPath()
        {
            var names = new List<string>();
            for (FolderInfo f = this; f.parent != null; f = f.parent)
                names.Insert(0, f.Name);
            return "\\" + string.Join("\\", names);
        }

        public void ChangeDisplayName(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("A folder name must not be empty.", nameof(name));
            storage.RenameFolder(this, name);
            Name = name;
        }
    }

    public sealed class FolderInfoCollection : ReadOnlyCollection<FolderInfo>
    {
        internal FolderInfoCollection(IList<FolderInfo> folders) : base(folders)
        {
        }
    }
}
