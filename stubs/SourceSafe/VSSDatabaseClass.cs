// Stand-in for the SourceSafe COM interop. A database is the folder of its srcsafe.ini; its
// projects and files are kept under data/ there: $/A/B is data/A/B, a plain folder being a
// project. Each item's own records sit in files whose names begin with $ (see VSSItem).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.SourceSafe.Interop
{
    public enum VSSItemType { VSSITEM_PROJECT = 0, VSSITEM_FILE = 1 }

    public enum VSSFileStatus { VSSFILE_NOTCHECKEDOUT = 0, VSSFILE_CHECKEDOUT = 1, VSSFILE_CHECKEDOUT_ME = 2 }

    public class VSSDatabaseClass
    {
        /// <summary>
        /// The error code of a path that names no item.
        /// </summary>
        internal const int ItemNotFound = -2147166577;

        private string dataPath;
        private string userName;

        public void Open(string iniPath, string user, string password)
        {
            if (!File.Exists(iniPath))
            {
                throw new COMException("找不到 SourceSafe 数据库 " + iniPath);
            }
            dataPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(iniPath)), "data");
            Directory.CreateDirectory(dataPath);
            userName = user;
        }

        public void Close()
        {
            dataPath = null;
        }

        public VSSItem get_VSSItem(string spec, bool deleted)
        {
            if (dataPath == null || !spec.StartsWith("$/"))
            {
                throw new COMException("无效的 SourceSafe 路径 " + spec, ItemNotFound);
            }
            VSSItem item = new VSSItem(dataPath, userName);
            foreach (string name in spec.Substring(2).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                item = item.Child(name);
                if (item == null || (item.Deleted && !deleted))
                {
                    throw new COMException("找不到 " + spec, ItemNotFound);
                }
            }
            return item;
        }
    }
}
