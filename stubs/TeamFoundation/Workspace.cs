// Stand-in for a Team Foundation workspace: mappings from server folders to local folders and
// the changes pended in them, applied to the server folder at check-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public class Workspace
    {
        private readonly VersionControlServer server;
        private readonly List<WorkingFolder> folders = new List<WorkingFolder>();
        private readonly List<PendingChange> pending = new List<PendingChange>();

        internal Workspace(VersionControlServer server, string name, string ownerName, string computer)
        {
            this.server = server;
            this.Name = name;
            this.OwnerName = ownerName;
            this.Computer = computer;
        }

        public string Name { get; private set; }

        internal string OwnerName { get; private set; }

        internal string Computer { get; private set; }

        public WorkingFolder[] Folders
        {
            get { return folders.ToArray(); }
        }

        public void Map(string serverItem, string localItem)
        {
            serverItem = VersionControlServer.Normalize(serverItem);
            int index = folders.FindIndex(f => string.Equals(f.ServerItem, serverItem, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
            {
                folders.Add(new WorkingFolder(serverItem, localItem));
            }
            else
            {
                folders[index] = new WorkingFolder(serverItem, localItem);
            }
        }

        public void DeleteMapping(WorkingFolder workingFolder)
        {
            folders.Remove(workingFolder);
        }

        private static string[] Relative(string path, string parent, char separator, StringComparison comparison)
        {
            path = path.TrimEnd(separator);
            parent = parent.TrimEnd(separator);
            if (string.Equals(path, parent, comparison))
            {
                return new string[0];
            }
            return path.StartsWith(parent + separator, comparison) ? path.Substring(parent.Length + 1).Split(separator) : null;
        }

        /// <summary>
        /// The local path through the most specific mapping, null where no mapping holds the item.
        /// </summary>
        public string TryGetLocalItemForServerItem(string serverItem)
        {
            foreach (WorkingFolder folder in folders.OrderByDescending(f => f.ServerItem.Length))
            {
                string[] rest = Relative(serverItem, folder.ServerItem, '/', StringComparison.OrdinalIgnoreCase);
                if (rest != null)
                {
                    return Path.Combine(new[] { folder.LocalItem }.Concat(rest).ToArray());
                }
            }
            return null;
        }

        public string TryGetServerItemForLocalItem(string localItem)
        {
            string local = Path.GetFullPath(localItem);
            foreach (WorkingFolder folder in folders.OrderByDescending(f => Path.GetFullPath(f.LocalItem).Length))
            {
                string[] rest = Relative(local, Path.GetFullPath(folder.LocalItem), Path.DirectorySeparatorChar, StringComparison.Ordinal);
                if (rest != null)
                {
                    return string.Join("/", new[] { folder.ServerItem }.Concat(rest));
                }
            }
            return null;
        }

        private int Pend(PendingChange.Kind kind, string path)
        {
            string serverItem = TryGetServerItemForLocalItem(path);
            if (serverItem == null || pending.Any(c => c.ServerItem == serverItem)
                || (kind == PendingChange.Kind.Add) == (server.GetItem(serverItem) != null))
            {
                return 0;
            }
            pending.Add(new PendingChange { Change = kind, ServerItem = serverItem, LocalItem = Path.GetFullPath(path) });
            return 1;
        }

        public int PendAdd(string path)
        {
            return Pend(PendingChange.Kind.Add, path);
        }

        public int PendEdit(string path)
        {
            return Pend(PendingChange.Kind.Edit, path);
        }

        /// <summary>
        /// Pends the deletion and, as TFS does, deletes the local file.
        /// </summary>
        public int PendDelete(string path)
        {
            int count = Pend(PendingChange.Kind.Delete, path);
            if (count > 0 && File.Exists(path))
            {
                File.Delete(path);
            }
            return count;
        }

        public PendingChange[] GetPendingChanges()
        {
            return pending.ToArray();
        }

        /// <summary>
        /// Applies the changes to the server folder and records the changeset; returns its number.
        /// </summary>
        public int CheckIn(PendingChange[] changes, string comment)
        {
            foreach (PendingChange change in changes)
            {
                string disk = server.ToDisk(change.ServerItem);
                if (change.Change == PendingChange.Kind.Delete)
                {
                    if (Directory.Exists(disk))
                    {
                        Directory.Delete(disk, true);
                    }
                    else
                    {
                        File.Delete(disk);
                    }
                }
                else if (Directory.Exists(change.LocalItem))
                {
                    Directory.CreateDirectory(disk);
                }
                else
                {
                    File.Copy(change.LocalItem, disk, true);
                }
                pending.Remove(change);
            }
            return server.NewChangeset(comment);
        }

        /// <summary>
        /// Brings the local copies of the mapped folders up to date, leaving pended items alone.
        /// </summary>
        public void Get()
        {
            // Every file under the mapped folders is copied again on each call, and local files
            // whose server items were deleted are left in place; a Team Foundation get downloads
            // only versions the workspace lacks and removes local copies of items deleted on the
            // server.
            foreach (WorkingFolder folder in folders)
            {
                GetFolder(folder.ServerItem, folder.LocalItem);
            }
        }

        private void GetFolder(string serverItem, string localItem)
        {
            Directory.CreateDirectory(localItem);
            foreach (Item item in server.GetItems(serverItem, RecursionType.OneLevel).Items.Skip(1))
            {
                string local = Path.Combine(localItem, item.ServerItem.Substring(item.ServerItem.LastIndexOf('/') + 1));
                if (item.ItemType == ItemType.Folder)
                {
                    GetFolder(item.ServerItem, local);
                }
                else if (!pending.Any(c => c.ServerItem == item.ServerItem))
                {
                    server.DownloadFile(item.ServerItem, local);
                }
            }
        }
    }
}
