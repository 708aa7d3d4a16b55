/*
 * Declares four delegate signatures for collapsing, collapsed, expanding and expanded events, each
 * taking a sender object and its own matching event-arguments type.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace EvreVex.BaseLib
{
    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);
    public delegate void CollapsedEventHandler(object sender, CollapsedEventArgs e);
    public delegate void ExpandingEventHandler(object sender, ExpandingEventArgs e);
    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);  
}
