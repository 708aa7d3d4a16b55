using System;
using System.Windows.Forms;
using System.Drawing;

namespace EvreVex.BaseLib
{
    /// <summary>
    /// Represents a TreeGridView's column. It contains a TreeGridCell as a CellTemplate.
    /// </summary>
    public class TreeGridColumn : System.Windows.Forms.DataGridViewTextBoxColumn
    {
        internal System.Drawing.Image _defaultNodeImage;

        /// <summary>
        /// Initializes a new instance of the TreeGridColumn class.
        /// </summary>
        public TreeGridColumn()
            : base()
        {
            this.CellTemplate = new TreeGridCell();
        }

        /// <summary>
        /// Creates an exact copy of this cell.
        /// </summary>
        /// <returns>An Object that represents the cloned TreeGridColumn.</returns>
        public override object Clone()
        {
            TreeGridColumn col = (TreeGridColumn)base.Clone();
            col._defaultNodeImage = this._defaultNodeImage;
            return col;
        }

        //This is the image that is shown on a cell when the row has no image
        /// <summary>
        /// Gets or sets the default node's image of the TreeGridColumn.
        /// </summary>
        /// <value>An Image that can be specified to be the default node image</value>
        public System.Drawing.Image DefaultNodeImage
        {
            get { return _defaultNodeImage; }
            set { _defaultNodeImage = value; }
        }
    }

 }
