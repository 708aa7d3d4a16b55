using System;
using System.ComponentModel;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// 正在收起：Cancel为true时不收起
    /// </summary>
    public class CollapsingEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// 已收起
    /// </summary>
    public class CollapsedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// 正在展开：Cancel为true时不展开
    /// </summary>
    public class ExpandingEventArgs : CancelEventArgs
    {
    }

    /// <summary>
    /// 已展开
    /// </summary>
    public class ExpandedEventArgs : EventArgs
    {
    }
}
