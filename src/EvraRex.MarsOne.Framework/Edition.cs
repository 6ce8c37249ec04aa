/*
 * An edition is a master data service, which names the database, plus that database's object
 * changes. The changes are copied at construction and looked up by changeset id.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvraRex.MarsOne.Framework
{
    public class MasterDataService
    {
        public string DBName { get; set; }
    }

    /// <summary>
    /// 一个数据库的历史记录版本
    /// </summary>
    public class Edition
    {
        private readonly List<ObjectChange> changes;

        public Edition(MasterDataService masterDataService, IEnumerable<ObjectChange> changes)
        {
            this.MasterDataService = masterDataService;
            // ToList copies the sequence, so later edits to the caller's list do not show here.
            this.changes = changes.ToList();
        }

        public MasterDataService MasterDataService { get; private set; }

        /// <summary>
        /// 一次提交中的变更，保持原有顺序
        /// </summary>
        public IList<ObjectChange> GetObjectChangeFromSetID(int changeSetId)
        {
            // Scans all changes on each call; an id with no changes gives an empty list, not null.
            return changes.Where(change => change.ChangeSetID == changeSetId).ToList();
        }
    }
}
