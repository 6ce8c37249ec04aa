// Stand-in for the Team Foundation version control client. $/A/B is the subfolder A/B of the
// server folder; names that begin with $ are the stand-in's own records and are never items.
// Changeset N's comment is kept in $changesets/N.txt in the server folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public enum ItemType { Any, Folder, File }

    public enum RecursionType { None, OneLevel, Full }

    public class Item
    {
        public string ServerItem { get; internal set; }

        public ItemType ItemType { get; internal set; }

        public VersionControlServer VersionControlServer { get; internal set; }
    }

    public class ItemSet
    {
        public Item[] Items { get; internal set; }
    }

    public class WorkingFolder
    {
        public WorkingFolder(string serverItem, string localItem)
        {
            ServerItem = serverItem;
            LocalItem = localItem;
        }

        public string ServerItem { get; private set; }

        public string LocalItem { get; private set; }
    }

    public class PendingChange
    {
        internal enum Kind { Add, Edit, Delete }

        internal Kind Change;
        internal string ServerItem;
        internal string LocalItem;
    }

    public class VersionControlServer
    {
        /// <summary>
        /// Workspaces belong to the server folder, so every client on the same folder sees them.
        /// </summary>
        private static readonly Dictionary<string, List<Workspace>> AllWorkspaces = new Dictionary<string, List<Workspace>>();

        internal readonly string Root;
        private readonly string userName;

        internal VersionControlServer(string root, string userName)
        {
            this.Root = Path.GetFullPath(root);
            this.userName = userName;
        }

        private List<Workspace> Workspaces
        {
            get
            {
                lock (AllWorkspaces)
                {
                    List<Workspace> list;
                    if (!AllWorkspaces.TryGetValue(Root, out list))
                    {
                        AllWorkspaces[Root] = list = new List<Workspace>();
                    }
                    return list;
                }
            }
        }

        internal static string Normalize(string serverItem)
        {
            return serverItem.TrimEnd('/');
        }

        internal string ToDisk(string serverItem)
        {
            string path = Normalize(serverItem);
            if (!path.StartsWith("$") || path.Split('/').Skip(1).Any(name => name.StartsWith("$")))
            {
                throw new ArgumentException("TF10122: 路径 " + serverItem + " 不是服务器路径");
            }
            return Path.Combine(new[] { Root }.Concat(path.Split('/').Skip(1)).ToArray());
        }

        public Item GetItem(string path)
        {
            string disk = ToDisk(path);
            ItemType type = Directory.Exists(disk) ? ItemType.Folder : File.Exists(disk) ? ItemType.File : ItemType.Any;
            // A path that names nothing gives null in this stub; the Team Foundation client's
            // GetItem throws instead when the item does not exist.
            return type == ItemType.Any ? null : new Item { ServerItem = Normalize(path), ItemType = type, VersionControlServer = this };
        }

        public ItemSet GetItems(string path, RecursionType recursion)
        {
            Item item = GetItem(path);
            List<Item> items = new List<Item>();
            if (item != null)
            {
                items.Add(item);
                // RecursionType.Full is handled like OneLevel here, so only the folder's direct
                // children are listed; the Team Foundation client lists every level below the
                // folder for Full.
                if (item.ItemType == ItemType.Folder && recursion != RecursionType.None)
                {
                    items.AddRange(Directory.GetFileSystemEntries(ToDisk(path)).Select(Path.GetFileName)
                        .Where(name => !name.StartsWith("$")).OrderBy(name => name)
                        .Select(name => GetItem(item.ServerItem + "/" + name)));
                }
            }
            return new ItemSet { Items = items.ToArray() };
        }

        public void DownloadFile(string serverPath, string localFileName)
        {
            File.Copy(ToDisk(serverPath), localFileName, true);
        }

        public Workspace CreateWorkspace(string name)
        {
            // Workspaces made here exist only in this process's memory and are gone when it exits;
            // Team Foundation keeps workspaces on the server, where they persist.
            Workspace workspace = new Workspace(this, name, userName, Dns.GetHostName());
            lock (AllWorkspaces)
            {
                Workspaces.Add(workspace);
            }
            return workspace;
        }

        public Workspace[] QueryWorkspaces(string workspaceName, string workspaceOwner, string computer)
        {
            lock (AllWorkspaces)
            {
                return Workspaces.Where(w => (workspaceName == null || w.Name == workspaceName)
                    && (workspaceOwner == null || w.OwnerName == workspaceOwner)
                    && (computer == null || w.Computer == computer)).ToArray();
            }
        }

        public bool DeleteWorkspace(string workspaceName, string workspaceOwner)
        {
            lock (AllWorkspaces)
            {
                return Workspaces.RemoveAll(w => w.Name == workspaceName && w.OwnerName == workspaceOwner) > 0;
            }
        }

        public Workspace TryGetWorkspace(string localPath)
        {
            lock (AllWorkspaces)
            {
                return Workspaces.FirstOrDefault(w => w.TryGetServerItemForLocalItem(localPath) != null);
            }
        }

        /// <summary>
        /// Records a changeset's comment and gives it the next number.
        /// </summary>
        internal int NewChangeset(string comment)
        {
            string folder = Path.Combine(Root, "$changesets");
            Directory.CreateDirectory(folder);
            int number = Directory.GetFiles(folder).Length + 1;
            File.WriteAllText(Path.Combine(folder, number + ".txt"), comment);
            return number;
        }
    }
}
