/*
 * Event data with a Cancel flag, false until a handler sets it, which the code raising the event
 * can read afterwards.
 */
using System;

namespace EvreVex.BaseLib
{
    public class WizardClickEventArgs : EventArgs
    {
        private bool cancel;

        /// <summary>
        /// 用于表明是否取消操作
        /// </summary>
        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }

        public WizardClickEventArgs()
        {
        }

    }
}
