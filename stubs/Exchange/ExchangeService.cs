// Stand-in for Microsoft.Exchange.WebServices.Data (ExchangeService, ExchangeVersion, ExchangeCredentials,
// WebCredentials, Mailbox): keeps the mailbox on disk under a local root folder; nothing leaves this machine.
// Sign-in is a plain stand-in: the given credentials are accepted without any network call.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>The server versions the callers ask for.</summary>
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1,
    }

    /// <summary>Base of the credentials an <see cref="ExchangeService"/> signs in with.</summary>
    public abstract class ExchangeCredentials
    {
        internal abstract string UserName { get; }
    }

    /// <summary>User name and password; accepted as given (nothing is sent anywhere).</summary>
    public sealed class WebCredentials : ExchangeCredentials
    {
        private readonly string user;

        public WebCredentials(string username, string password)
        {
            // The password is accepted as given: there is no server to check it against.
            user = username;
        }

        internal override string UserName => user;
    }

    /// <summary>A mailbox address (kept; the stand-in has one mailbox per signed-in user).</summary>
    public sealed class Mailbox
    {
        internal readonly string Address;

        public Mailbox(string smtpAddress)
        {
            Address = smtpAddress;
        }
    }

    /// <summary>
    /// The service binding. The mailbox it reaches is the directory
    /// &lt;root&gt;/&lt;Url.Host or "autodiscover"&gt;/&lt;user&gt;/ where root is the environment variable
    /// VALLETRO_EWS_ROOT, or &lt;temp&gt;/ValleTroMailbox when that is unset.
    /// </summary>
    public class ExchangeService
    {
        internal const string RootVariable = "VALLETRO_EWS_ROOT";
        internal readonly ExchangeVersion Version;

        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1)
        {
        }

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            Version = requestedServerVersion;
        }

        public ExchangeCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        public bool UseDefaultCredentials { get; set; }

        /// <summary>Lists the sub-folders of a well-known folder (binding it first).</summary>
        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            Folder parent = Folder.Bind(this, parentFolderName);
            return FindFolders(parent.Id, view);
        }

        /// <summary>Lists the sub-folders of a folder, in name order, at most view's page size.</summary>
        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            if (parentFolderId == null) throw new ArgumentNullException(nameof(parentFolderId));
            if (view == null) throw new ArgumentNullException(nameof(view));
            MailboxStore.MailboxPath(this); // signs in (checks the credentials) like every call
            return new FindFoldersResults(MailboxStore.ListFolders(this, parentFolderId.Path, view.PageSize));
        }
    }

    /// <summary>The on-disk mailbox: folders are directories, items are files.</summary>
    internal static class MailboxStore
    {
        internal const string FolderClassFile = ".folderclass";
        internal const string DisplayNameFile = ".displayname";
        internal static readonly Encoding Utf8 = new UTF8Encoding(false);
        private static readonly object gate = new object();

        internal static string Root()
        {
            string root = Environment.GetEnvironmentVariable(ExchangeService.RootVariable);
            if (string.IsNullOrWhiteSpace(root))
                root = Path.Combine(Path.GetTempPath(), "ValleTroMailbox");
            return Path.GetFullPath(root);
        }

        /// <summary>The signed-in user's mailbox directory (created when missing).</summary>
        internal static string MailboxPath(ExchangeService service)
        {
            if (service == null) throw new ArgumentNullException(nameof(service));
            string user = service.Credentials?.UserName;
            if (string.IsNullOrEmpty(user) && service.UseDefaultCredentials)
                user = Environment.UserName;
            if (string.IsNullOrEmpty(user))
                throw new UnauthorizedAccessException("The request failed: no credentials were given for the mailbox.");

            string host = service.Url != null && !string.IsNullOrEmpty(service.Url.Host) ? service.Url.Host : "autodiscover";
            string path = Path.Combine(Root(), SafeName(host.ToLowerInvariant()), SafeName(user.ToLowerInvariant()));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>A directory or file name for any text: no separators, no leading dot, never empty.</summary>
        internal static string SafeName(string name)
        {
            var sb = new StringBuilder(name ?? "");
            for (int i = 0; i < sb.Length; i++)
            {
                char c = sb[i];
                if (c < 32 || "\\/:*?\"<>|".IndexOf(c) >= 0)
                    sb[i] = '_';
            }
            string s = sb.ToString().TrimEnd(' ', '.');
            if (s.Length == 0) return "_";
            if (s[0] == '.') s = "_" + s.Substring(1);
            return s;
        }

        internal static Folder ReadFolder(ExchangeService service, string dir, string fallbackName)
        {
            string display = ReadText(Path.Combine(dir, DisplayNameFile)) ?? fallbackName ?? Path.GetFileName(dir);
            string folderClass = ReadText(Path.Combine(dir, FolderClassFile));
            return new Folder(service, new FolderId(dir), display, folderClass);
        }

        internal static Folder[] ListFolders(ExchangeService service, string dir, int pageSize)
        {
            if (!Directory.Exists(dir))
                throw new DirectoryNotFoundException("The specified folder could not be found in the store.");
            string[] subs = Directory.GetDirectories(dir);
            Array.Sort(subs, StringComparer.Ordinal);
            var list = new System.Collections.Generic.List<Folder>();
            foreach (string sub in subs)
            {
                if (list.Count >= pageSize) break;
                if (Path.GetFileName(sub).StartsWith(".", StringComparison.Ordinal)) continue;
                list.Add(ReadFolder(service, sub, null));
            }
            return list.ToArray();
        }

        /// <summary>Creates the sub-directory for a new folder and returns its path.</summary>
        internal static string CreateFolder(ExchangeService service, string parentDir, string displayName, string folderClass)
        {
            lock (gate)
            {
                if (!Directory.Exists(parentDir))
                    throw new DirectoryNotFoundException("The specified parent folder could not be found in the store.");
                foreach (Folder existing in ListFolders(service, parentDir, int.MaxValue))
                {
                    if (string.Equals(existing.DisplayName, displayName, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidOperationException("A folder with the specified name already exists.");
                }

                string baseName = SafeName(displayName);
                string dirName = baseName;
                for (int n = 2; Directory.Exists(Path.Combine(parentDir, dirName)) || File.Exists(Path.Combine(parentDir, dirName)); n++)
                    dirName = baseName + " (" + n + ")";

                string dir = Path.Combine(parentDir, dirName);
                Directory.CreateDirectory(dir);
                if (!string.IsNullOrEmpty(folderClass))
                    File.WriteAllText(Path.Combine(dir, FolderClassFile), folderClass, Utf8);
                if (dirName != displayName)
                    File.WriteAllText(Path.Combine(dir, DisplayNameFile), displayName, Utf8);
                return dir;
            }
        }

        /// <summary>Opens a new, uniquely numbered file (000001.eml, 000002.eml, ...) in a folder.</summary>
        internal static FileStream CreateItemFile(string folderDir, string extension, out string path)
        {
            if (!Directory.Exists(folderDir))
                throw new DirectoryNotFoundException("The specified folder could not be found in the store.");
            int n = 1;
            foreach (string existing in Directory.GetFiles(folderDir))
                if (!Path.GetFileName(existing).StartsWith(".", StringComparison.Ordinal)) n++;
            while (true)
            {
                path = Path.Combine(folderDir, n.ToString("D6") + extension);
                try
                {
                    return new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                }
                catch (IOException) when (File.Exists(path))
                {
                    n++;
                }
            }
        }

        private static string ReadText(string path)
        {
            if (!File.Exists(path)) return null;
            string s = File.ReadAllText(path, Utf8).Trim();
            return s.Length == 0 ? null : s;
        }
    }
}
