// Stand-in for Microsoft.Exchange.WebServices.Data (Folder, FolderId, WellKnownFolderName, FolderView,
// FindFoldersResults): keeps the mailbox on disk under a local root folder; nothing leaves this machine.
// A folder is a directory; its FolderClass is kept in a small ".folderclass" file inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>The well-known folders the callers bind to.</summary>
    public enum WellKnownFolderName
    {
        MsgFolderRoot,
        Inbox,
    }

    /// <summary>Identifies a folder of the on-disk mailbox (its directory).</summary>
    public sealed class FolderId
    {
        internal readonly string Path;

        internal FolderId(string path)
        {
            Path = System.IO.Path.GetFullPath(path);
        }

        public override bool Equals(object obj) => obj is FolderId other && other.Path == Path;

        public override int GetHashCode() => Path.GetHashCode();

        public override string ToString() => Path;
    }

    /// <summary>How many folders a FindFolders call returns at most.</summary>
    public sealed class FolderView
    {
        internal readonly int PageSize;

        public FolderView(int pageSize)
        {
            if (pageSize <= 0) throw new ArgumentException("The page size must be greater than zero.", nameof(pageSize));
            PageSize = pageSize;
        }
    }

    /// <summary>The folders a FindFolders call found.</summary>
    public sealed class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly Folder[] folders;

        internal FindFoldersResults(Folder[] folders)
        {
            this.folders = folders;
        }

        public IEnumerator<Folder> GetEnumerator() => ((IEnumerable<Folder>)folders).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A mailbox folder: a directory of the on-disk mailbox.</summary>
    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service ?? throw new ArgumentNullException(nameof(service));
        }

        internal Folder(ExchangeService service, FolderId id, string displayName, string folderClass)
            : this(service)
        {
            Id = id;
            DisplayName = displayName;
            FolderClass = folderClass;
        }

        /// <summary>Null until the folder is saved or when it was not read from the store.</summary>
        public FolderId Id { get; private set; }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        /// <summary>
        /// Binds to a well-known folder of the signed-in user's mailbox. MsgFolderRoot is the mailbox
        /// directory itself; Inbox is its "Inbox" sub-directory, created on first bind.
        /// </summary>
        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            string mailbox = MailboxStore.MailboxPath(service);
            switch (name)
            {
                case WellKnownFolderName.MsgFolderRoot:
                    return new Folder(service, new FolderId(mailbox), "Top of Information Store", null);
                case WellKnownFolderName.Inbox:
                    string inbox = Path.Combine(mailbox, "Inbox");
                    if (!Directory.Exists(inbox))
                    {
                        Directory.CreateDirectory(inbox);
                        File.WriteAllText(Path.Combine(inbox, MailboxStore.FolderClassFile), "IPF.Note", MailboxStore.Utf8);
                    }
                    return MailboxStore.ReadFolder(service, inbox, "Inbox");
                default:
                    throw new ArgumentOutOfRangeException(nameof(name));
            }
        }

        /// <summary>Creates this folder (a sub-directory named after DisplayName) under the given parent.</summary>
        public void Save(FolderId parentFolderId)
        {
            if (parentFolderId == null) throw new ArgumentNullException(nameof(parentFolderId));
            if (Id != null)
                throw new InvalidOperationException("This folder has already been saved; it has an Id.");
            if (string.IsNullOrEmpty(DisplayName))
                throw new InvalidOperationException("A folder needs a DisplayName to be saved.");
            MailboxStore.MailboxPath(service); // signs in (checks the credentials) like every call
            Id = new FolderId(MailboxStore.CreateFolder(service, parentFolderId.Path, DisplayName, FolderClass));
        }
    }
}
