using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BaseLib
{
    /// <summary>
    /// Mono's DataGridView neither marks its current cell dirty nor raises
    /// CurrentCellDirtyStateChanged when the user edits a cell; the tabs commit their edits and
    /// mark the file changed in that event. Follow has Mono raise it, with IsCurrentCellDirty true
    /// as .NET has it, from what Mono does raise on an edit: a check box's content click, and the
    /// commit of a combo box's choice or of a text. .NET raises the event itself, so there Follow
    /// does nothing.
    /// </summary>
    public static class GridDirtyState
    {
        private static readonly FieldInfo dirty = typeof(DataGridView).GetField("isCurrentCellDirty", BindingFlags.NonPublic | BindingFlags.Instance);
        private static readonly MethodInfo raise = typeof(DataGridView).GetMethod("OnCurrentCellDirtyStateChanged", BindingFlags.NonPublic | BindingFlags.Instance);

        public static void Follow(DataGridView grid)
        {
            if (dirty == null)
                return;
            grid.CellContentClick += (s, e) =>
            {
                DataGridViewCheckBoxCell cell = grid.CurrentCell as DataGridViewCheckBoxCell;
                if (cell == null || !cell.IsInEditMode)
                    return;
                Raise(grid);
                // Mono's CancelEdit leaves a refused check box showing the change.
                if (!cell.IsInEditMode)
                {
                    cell.EditingCellValueChanged = false;
                    grid.InvalidateCell(cell);
                }
            };
            // Mono hands no control in the event's arguments; its combo box commits the choice
            // only when the cell is left.
            EventHandler chosen = (s, e) => Raise(grid);
            grid.EditingControlShowing += (s, e) =>
            {
                ComboBox combo = grid.EditingControl as ComboBox;
                if (combo == null)
                    return;
                combo.SelectionChangeCommitted -= chosen;
                combo.SelectionChangeCommitted += chosen;
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (grid.IsCurrentCellInEditMode && !(grid.CurrentCell is DataGridViewCheckBoxCell)
                    && grid.CurrentCellAddress == new Point(e.ColumnIndex, e.RowIndex))
                    Raise(grid);
            };
        }

        private static void Raise(DataGridView grid)
        {
            // The handlers' CommitEdit may change the value again.
            if ((bool)dirty.GetValue(grid))
                return;
            dirty.SetValue(grid, true);
            raise.Invoke(grid, new object[] { EventArgs.Empty });
            dirty.SetValue(grid, false);
        }
    }
}
