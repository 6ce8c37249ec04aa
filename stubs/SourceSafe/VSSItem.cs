// Stand-in for the SourceSafe COM interop's items. An item is a folder: its $item file holds its
// kind, its deleted mark and who has it checked out; $versions holds N.comment for each change and,
// for a file, N.content for each version.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.SourceSafe.Interop
{
    public interface IVSSItems : IEnumerable
    {
        int Count { get; }
    }

    public class VSSItemsByDeleted
    {
        private readonly VSSItem owner;

        internal VSSItemsByDeleted(VSSItem owner)
        {
            this.owner = owner;
        }

        public IVSSItems this[bool includeDeleted]
        {
            get { return new VSSItemList(owner.Children().Where(item => includeDeleted || !item.Deleted).ToList()); }
        }
    }

    internal class VSSItemList : IVSSItems
    {
        private readonly List<VSSItem> items;

        public VSSItemList(List<VSSItem> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public interface IVSSItem
    {
        string Name { get; }
        int Type { get; }
        VSSItemsByDeleted Items { get; }
        bool Deleted { get; set; }
        int VersionNumber { get; }
        string LocalSpec { get; set; }
        int IsCheckedOut { get; }
        VSSItem NewSubproject(string name, string comment);
        VSSItem Add(string local, string comment, int flags);
        void Checkout(string comment, string local, int flags);
        void Checkin(string comment, string local, int flags);
        void Get(ref string local, int flags);
    }

    public class VSSItem : IVSSItem
    {
        private readonly string path;
        private readonly string userName;

        internal VSSItem(string path, string userName)
        {
            this.path = path;
            this.userName = userName;
        }

        private string MetaFile
        {
            get { return Path.Combine(path, "$item"); }
        }

        private string VersionsPath
        {
            get { return Path.Combine(path, "$versions"); }
        }

        /// <summary>
        /// Kind, deleted mark and checked-out user; a folder without records is a project.
        /// </summary>
        private string[] Meta
        {
            get { return File.Exists(MetaFile) ? File.ReadAllLines(MetaFile) : new[] { "project", "False", "" }; }
            set { File.WriteAllLines(MetaFile, value); }
        }

        private void SetMeta(int index, string value)
        {
            string[] meta = Meta;
            meta[index] = value;
            Meta = meta;
        }

        public string Name
        {
            get { return Path.GetFileName(path); }
        }

        public int Type
        {
            get { return (int)(Meta[0] == "file" ? VSSItemType.VSSITEM_FILE : VSSItemType.VSSITEM_PROJECT); }
        }

        public VSSItemsByDeleted Items
        {
            get { return new VSSItemsByDeleted(this); }
        }

        /// <summary>
        /// Deleting or recovering an item is a change of its project.
        /// </summary>
        public bool Deleted
        {
            get { return Meta[1] == "True"; }
            set
            {
                if (value != Deleted)
                {
                    SetMeta(1, value.ToString());
                    if (value)
                    {
                        Parent.Record("删除 " + Name, null);
                    }
                }
            }
        }

        public int VersionNumber
        {
            get { return Directory.Exists(VersionsPath) ? Directory.GetFiles(VersionsPath, "*.comment").Length + (Type == (int)VSSItemType.VSSITEM_PROJECT ? 1 : 0) : 1; }
        }

        public string LocalSpec { get; set; }

        public int IsCheckedOut
        {
            get
            {
                string user = Meta[2];
                return (int)(user.Length == 0 ? VSSFileStatus.VSSFILE_NOTCHECKEDOUT : user == userName ? VSSFileStatus.VSSFILE_CHECKEDOUT_ME : VSSFileStatus.VSSFILE_CHECKEDOUT);
            }
        }

        private VSSItem Parent
        {
            get { return new VSSItem(Path.GetDirectoryName(path), userName); }
        }

        internal IEnumerable<VSSItem> Children()
        {
            return Directory.GetDirectories(path).Where(dir => !Path.GetFileName(dir).StartsWith("$")).OrderBy(dir => dir).Select(dir => new VSSItem(dir, userName));
        }

        internal VSSItem Child(string name)
        {
            return Directory.Exists(Path.Combine(path, name)) ? new VSSItem(Path.Combine(path, name), userName) : null;
        }

        /// <summary>
        /// Records a change with its comment and, for a file, the version's content.
        /// </summary>
        private void Record(string comment, string contentFile)
        {
            Directory.CreateDirectory(VersionsPath);
            int number = Directory.GetFiles(VersionsPath, "*.comment").Length + 1;
            File.WriteAllText(Path.Combine(VersionsPath, number + ".comment"), comment);
            if (contentFile != null)
            {
                File.Copy(contentFile, Path.Combine(VersionsPath, number + ".content"));
            }
        }

        private string LatestContent
        {
            get { return Path.Combine(VersionsPath, VersionNumber + ".content"); }
        }

        private VSSItem NewChild(string name, string kind)
        {
            if (Type != (int)VSSItemType.VSSITEM_PROJECT || Child(name) != null)
            {
                throw new COMException("无法在 " + Name + " 中创建 " + name);
            }
            VSSItem child = new VSSItem(Path.Combine(path, name), userName);
            Directory.CreateDirectory(child.path);
            child.Meta = new[] { kind, "False", "" };
            return child;
        }

        public VSSItem NewSubproject(string name, string comment)
        {
            VSSItem project = NewChild(name, "project");
            Record("添加 " + name + " " + comment, null);
            return project;
        }

        /// <summary>
        /// Adds a file to this project.
        /// </summary>
        public VSSItem Add(string local, string comment, int flags)
        {
            VSSItem added = NewChild(Path.GetFileName(local), "file");
            added.Record(comment, local);
            Record("添加 " + added.Name + " " + comment, null);
            return added;
        }

        private static void MakeWritable(string local, bool writable)
        {
            File.SetAttributes(local, writable ? FileAttributes.Normal : FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Checks a file out into local, or a project's files into the local folder; the local
        /// copies are writable.
        /// </summary>
        public void Checkout(string comment, string local, int flags)
        {
            // The flags argument is ignored here, as in Add, Checkin and Get, and a project's
            // checkout takes only its direct files, never its subprojects; in the SourceSafe
            // interop, flags such as VSSFLAG_RECURSYES choose whether a project operation also
            // descends into subprojects.
            if (Type == (int)VSSItemType.VSSITEM_FILE)
            {
                string target = local;
                Get(ref target, flags);
                MakeWritable(target, true);
                SetMeta(2, userName);
                return;
            }
            Directory.CreateDirectory(local);
            foreach (VSSItem file in Children().Where(item => !item.Deleted && item.Type == (int)VSSItemType.VSSITEM_FILE))
            {
                file.Checkout(comment, Path.Combine(local, file.Name), flags);
            }
        }

        /// <summary>
        /// A file stores the local content as its next version. A project checks
        /// in its checked-out files from the local folder. The local copies are left read-only.
        /// </summary>
        public void Checkin(string comment, string local, int flags)
        {
            if (Type == (int)VSSItemType.VSSITEM_FILE)
            {
                Record(comment, local);
                SetMeta(2, "");
                MakeWritable(local, false);
            }
            else
            {
                foreach (VSSItem file in Children().Where(item => item.IsCheckedOut == (int)VSSFileStatus.VSSFILE_CHECKEDOUT_ME))
                {
                    string fileLocal = Path.Combine(local, file.Name);
                    if (File.Exists(fileLocal))
                    {
                        file.Checkin(comment, fileLocal, flags);
                    }
                    else
                    {
                        file.SetMeta(2, "");
                    }
                }
            }
        }

        /// <summary>
        /// Writes the latest version of a file to local, read-only.
        /// </summary>
        public void Get(ref string local, int flags)
        {
            if (File.Exists(local))
            {
                MakeWritable(local, true);
            }
            File.Copy(LatestContent, local, true);
            MakeWritable(local, false);
        }
    }
}
