/*
 * A step list tied to one WizardControl: every completed insert, removal or clear calls the
 * owner's SyncSteps, so the pages and buttons shown follow the list.
 */
using System.Collections;
using System.ComponentModel;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 向导的步骤集合，增删步骤时同步到向导的步骤区
    /// </summary>
    [TypeConverter(typeof(WizardStepCollectionConverter))]
    public class WizardStepCollection : CollectionBase
    {
        private WizardControl owner;

        /// <summary>
        /// The constructor is internal, so only WizardControl builds these collections, and owner
        /// is never replaced.
        /// </summary>
        internal WizardStepCollection(WizardControl owner)
        {
            this.owner = owner;
        }

        public WizardStep this[int index]
        {
            get { return (WizardStep)List[index]; }
        }

        public int Add(WizardStep step)
        {
            // Returns the new item's index; the insert hook then resynchronizes the owner.
            return List.Add(step);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            owner.SyncSteps();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            owner.SyncSteps();
        }

        protected override void OnClearComplete()
        {
            owner.SyncSteps();
        }
    }
}
