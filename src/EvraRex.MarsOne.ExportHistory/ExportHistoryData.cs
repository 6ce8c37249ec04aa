/*
 * Pairs a list of changesets with the Edition that holds their object changes. It also finds the
 * file name an object was last exported under, by replaying those changes in changeset order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using EvraRex.MarsOne.Framework;

#endregion

namespace EvraRex.MarsOne.ExportHistory
{
    /// <summary>
    /// 要导出的历史记录：提交列表和它们所属的版本
    /// </summary>
    public class ExportHistoryData
    {
        public ExportHistoryData(List<ObjectChangeSet> changeSetList, Edition edition)
        {
            this.ChangeSetList = changeSetList;
            this.Edition = edition;
        }

        public List<ObjectChangeSet> ChangeSetList { get; set; }

        public Edition Edition { get; set; }

        /// <summary>
        /// 对象最后一次添加或修改时的文件名
        /// </summary>
        public string FoundRenamedFileName(Guid objectId)
        {
            // Sets are walked in ascending id, and changes within a set in the edition's order;
            // the last Add or Update of the object wins. For example, set 3 Add "a" and set 5
            // Update "b:c" give "bc.sql". With no such change the result is null.
            ObjectChange last = this.ChangeSetList.OrderBy(changeSet => changeSet.Id)
                .SelectMany(changeSet => this.Edition.GetObjectChangeFromSetID(changeSet.Id))
                .LastOrDefault(change => change.ObjectID == objectId && change.ChangeType != ChangeType.Delete);
            return last == null ? null : IllegalChar.Remove(last.ObjectName) + ".sql";
        }
    }
}
