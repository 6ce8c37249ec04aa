/*
 * Carries progress for the Exported event. The event args hold the changeset position and totals,
 * plus the object position within the current changeset.
 */
#region Using Directives

using System;

#endregion

namespace EvraRex.MarsOne.ExportHistory
{
    public class ExportEventArgs : EventArgs
    {
        /// <summary>
        /// Commit passes the total number of changesets as maxVersionNum and the count above
        /// minVersion as sumVersionCount. For the per-changeset event the item values are 0, 0 and
        /// an empty string.
        /// </summary>
        public ExportEventArgs(int currentVersionIndex, int maxVersionNum, int sumVersionCount, int currentItemIndex, int sumItemCount, string dbObject)
        {
            this.CurrentVersionIndex = currentVersionIndex;
            this.MaxVersionNum = maxVersionNum;
            this.SumVersionCount = sumVersionCount;
            this.CurrentItemIndex = currentItemIndex;
            this.SumItemCount = sumItemCount;
            this.DBObject = dbObject;
        }

        public int CurrentVersionIndex { get; set; }

        public int SumVersionCount { get; set; }

        public int MaxVersionNum { get; set; }

        public int CurrentItemIndex { get; set; }

        public int SumItemCount { get; set; }

        public string DBObject { get; set; }
    }
}
