using System;
using System.Linq;
using System.Windows.Forms;
using EvreVex.BaseLib;

namespace EvreVex.FdaDictLib.Tests
{
    /// <summary>
    /// Answers the next pick-list (FrmSelect) the code under test opens as a modal dialog: picks
    /// the given row and confirms, or cancels when the row is negative.
    /// </summary>
    public sealed class SelectAnswer : IDisposable
    {
        private readonly Timer _timer = new Timer();

        public int RowsShown { get; private set; } = -1;

        public SelectAnswer(int row)
        {
            _timer.Interval = 50;
            _timer.Tick += delegate
            {
                FrmSelect form = Application.OpenForms.OfType<FrmSelect>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                _timer.Stop();
                DataGridView grid = form.Controls.OfType<DataGridView>().First();
                RowsShown = grid.Rows.Count;
                if (row >= 0)
                {
                    grid.CurrentCell = grid.Rows[row].Cells[0];
                    form.AcceptButton.PerformClick();
                }
                else
                {
                    form.CancelButton.PerformClick();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }

        public static void Click(Control owner, string buttonName)
        {
            ((Button)owner.Controls.Find(buttonName, true)[0]).PerformClick();
        }
    }
}
