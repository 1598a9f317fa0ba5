using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BaseLib
{
    /// <summary>
    /// A grid of attribute rows: a label, then either a combo box of choices or a check box. Each
    /// row keeps its array { label, choice1, choice2, ... } in its Tag.
    /// PackData and UnpackData keep one byte a row, at the row's index: for a combo row the chosen
    /// choice counted from 0 (0xFF when none is chosen), for a check box row 1 when checked.
    /// </summary>
    public class AttributeValueDGV : DataGridView
    {
        public AttributeValueDGV(IContainer container)
        {
            container.Add(this);
            GridDirtyState.Follow(this);
        }

        public void AddRows(string[][] rows)
        {
            foreach (string[] row in rows)
                AddComboBoxRow(row);
        }

        /// <summary>
        /// Adds a row for { label, choice1, ... }: the label, a check box in each middle column,
        /// and the choices in a combo box in the last column. A row with no choices gets a check
        /// box in column 1 instead.
        /// </summary>
        public void AddComboBoxRow(string[] items)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.Tag = items;
            DataGridViewTextBoxCell label = new DataGridViewTextBoxCell();
            label.Value = items[0];
            row.Cells.Add(label);
            if (items.Length > 1)
            {
                for (int col = 1; col < ColumnCount - 1; ++col)
                    row.Cells.Add(NewCheckBoxCell());
                DataGridViewComboBoxCell combo = new DataGridViewComboBoxCell();
                for (int i = 1; i < items.Length; ++i)
                    combo.Items.Add(items[i]);
                row.Cells.Add(combo);
            }
            else
            {
                row.Cells.Add(NewCheckBoxCell());
            }
            Rows.Add(row);
        }

        private static DataGridViewCheckBoxCell NewCheckBoxCell()
        {
            DataGridViewCheckBoxCell check = new DataGridViewCheckBoxCell();
            check.Value = false;
            return check;
        }

        private DataGridViewComboBoxCell GetComboBoxCell(int row)
        {
            DataGridViewCellCollection cells = Rows[row].Cells;
            return cells[cells.Count - 1] as DataGridViewComboBoxCell;
        }

        /// <summary>
        /// The chosen entry's index in the row's array: 1 is the first choice, 0 none.
        /// </summary>
        public int GetComboBoxIndex(int row)
        {
            DataGridViewComboBoxCell combo = GetComboBoxCell(row);
            if (combo == null || combo.Value == null)
                return 0;
            return Math.Max(0, Array.IndexOf((string[])Rows[row].Tag, combo.Value));
        }

        private void SetComboBoxIndex(int row, int index)
        {
            string[] items = (string[])Rows[row].Tag;
            GetComboBoxCell(row).Value = (index > 0 && index < items.Length) ? items[index] : null;
        }

        public bool GetCheckBoxState(int row)
        {
            return GetCheckBoxState(row, 1);
        }

        public bool GetCheckBoxState(int row, int col)
        {
            object value = Rows[row].Cells[col].Value;
            return value != null && Convert.ToBoolean(value);
        }

        public void SetCheckBoxState(int row, bool state)
        {
            SetCheckBoxState(row, 1, state);
        }

        public void SetCheckBoxState(int row, int col, bool state)
        {
            Rows[row].Cells[col].Value = state;
        }

        public void PackData(byte[] data)
        {
            EndEdit();
            for (int row = 0; row < RowCount; ++row)
            {
                if (GetComboBoxCell(row) != null)
                    data[row] = (byte)(GetComboBoxIndex(row) - 1);
                else
                    data[row] = (byte)(GetCheckBoxState(row) ? 1 : 0);
            }
        }

        public void UnpackData(byte[] data)
        {
            CancelEdit();
            for (int row = 0; row < RowCount; ++row)
            {
                if (GetComboBoxCell(row) != null)
                    SetComboBoxIndex(row, data[row] + 1);
                else
                    SetCheckBoxState(row, data[row] == 1);
            }
        }
    }
}
