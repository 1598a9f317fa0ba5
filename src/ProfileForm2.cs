/*
 * Lets the user choose, for each frequency row of a bound DataTable, whether it appears on the
 * menu and on an f-key, and colours each row by that choice. The frequencyTable setter wraps the
 * table in a DataView that passes only rows whose Enabled column is true, then binds that view to
 * the grid. Checkbox edits are committed at once by the dirty-state handler, which raises
 * CellValueChanged. That handler copies values between columns and calls UpdateRowStyle, which
 * greys off-menu rows and greens f-key rows. RowsAdded and VisibleChanged re-derive the styles for
 * new rows or for all rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BaseLib;

namespace vLocFormsCpp
{
	public partial class ProfileForm2 : CfgTabBase
		{
		public ProfileForm2()
			{
			// InitializeComponent must run first: SetMuiUI writes into the column objects it
			// creates, and the styles below are copied from the grid it builds.
			InitializeComponent();
			SetMuiUI();
			GridDirtyState.Follow( dataGridView1 );

			// Prepare frequency display
			cellStyleNormal= this.dataGridView1.RowsDefaultCellStyle;
			// Both extra styles copy the grid's default row style, so they keep its font and
			// alignment and change only colours; UpdateRowStyle assigns one of these three
			// instances to each row.
			cellStyleDisabled = new DataGridViewCellStyle( cellStyleNormal );
			cellStyleDisabled.BackColor = System.Drawing.Color.LightGray;
			cellStyleDisabled.ForeColor = System.Drawing.Color.DarkGray;
			cellStyleSelected = new DataGridViewCellStyle( cellStyleNormal );
			cellStyleSelected.BackColor = System.Drawing.Color.LightGreen;

			// 0x10000 bytes (65536) are allocated before ClearData runs on them.
			dataArray = new byte[0x10000];
			ClearData();
			}
		protected override void Dispose(bool disposing)
			{
			// base.Dispose sits in finally so it still runs if disposing the components throws.
			try
				{
				if ( disposing && (components != null) )
				    components.Dispose();
				}
			finally
				{
				base.Dispose( disposing );
				}
			}

		#region Form UI

		// -------------------------------------------------------
		public DataTable frequencyTable
			{
			set
				{
				_frequencyTable= value;
				DataView view= new DataView( value );
				dataView1= view;
				// The filter reads the table's own Enabled column, not UserEnabled, so rows it
				// rejects never reach the grid and grid row indices are indices into this view.
				view.RowFilter= "Enabled = 'True'";
				// Mono generates the other columns at any later binding unless told not to.
				this.dataGridView1.AutoGenerateColumns = false;
				this.dataGridView1.DataSource = this.dataView1;

				// Hide columns we never want to see
				int columnIndex= 3;
				// Indices 0 to 2 are the designer's Display, Enabled and Selected columns; any
				// column from index 3 on is hidden, and with exactly three columns the loop does
				// nothing.
				while ( columnIndex < this.dataGridView1.ColumnCount )
					{
					this.dataGridView1.Columns[columnIndex].Visible= false;
					++columnIndex;
                    }
				}
			get { return _frequencyTable; }
			}

		// -------------------------------------------------------
		// Value of CheckBox ItemValue
		private bool GetCheckBoxData(DataRowView row, string dataPropertyName)
			{
			byte value;
			object itemValue= row[dataPropertyName];
			// DBNull counts as false, so an empty cell reads the same as an unchecked one.
			if ( !Convert.IsDBNull( itemValue ) &&
				 ( Convert.ToBoolean(itemValue) ) )
				value= 1;
			else
				value= 0;
			return value != 0;
			}

		// -------------------------------------------------------
		// Called when any edit attribute of a row changed
		//  or whenever a new row is inserted into a grid
		private void UpdateRowStyle(int rowIndex)
			{
			// Indices outside the view, such as -1, are ignored.
			if ( (rowIndex >= 0) && (rowIndex < dataView1.Count) )
				{
				DataGridViewCellStyle style;
				DataRowView itemView= dataView1[rowIndex];
				// Off-menu wins over f-key: (UserEnabled false, UserSelected true) is grey, (true,
				// true) green, (true, false) normal.
				if ( !GetCheckBoxData( itemView, "UserEnabled" ) )
					style= cellStyleDisabled;
				else if ( GetCheckBoxData( itemView, "UserSelected" ) )
					style= cellStyleSelected;
				else
					style= cellStyleNormal;
				dataGridView1.Rows[rowIndex].DefaultCellStyle= style;
				}
			}

		// -------------------------------------------------------
		// Whenever the cell changed
		//  Execute code to dynamically update row style
		private void dataGridView1_CellValueChanged(
			object sender, DataGridViewCellEventArgs e )
			{
			// Header-row events carry RowIndex -1 and are skipped.
			if ( (e.RowIndex >= 0) && (e.RowIndex < dataView1.Count) )
				{
				int enabledColumnIndex= frequencyTable.Columns.IndexOf( "UserEnabled" );
				int selectedColumnIndex= frequencyTable.Columns.IndexOf( "UserSelected" );
				DataRowView row= dataView1[e.RowIndex];
				// Editing the on-menu value copies it into UserSelected, so turning a row off the
				// menu also clears its f-key and turning it on also sets it; editing the f-key
				// value copies it into the table's Selected column.
				if ( e.ColumnIndex == enabledColumnIndex )
					row[selectedColumnIndex]= row[enabledColumnIndex];
				else if ( e.ColumnIndex == selectedColumnIndex )
					row["Selected"]= row[selectedColumnIndex];
				UpdateRowStyle( e.RowIndex );
				}
			}

		// -------------------------------------------------------
		// To make checkbox updates smoother
		private void dataGridView1_CurrentCellDirtyStateChanged(
			object sender, EventArgs e )
			{
			// A checkbox click only marks the cell dirty; committing here makes CellValueChanged
			// fire immediately instead of when the user leaves the cell.
			if ( dataGridView1.IsCurrentCellDirty )
				{
				Point location= dataGridView1.CurrentCellAddress;
				// An f-key tick on a row that is not on the menu is refused: the edit is cancelled
				// and the file is not marked dirty.
				if ( ( location.X == frequencyTable.Columns.IndexOf( "UserSelected" ) ) &&
					 !GetCheckBoxData( dataView1[location.Y], "UserEnabled" ) )
					dataGridView1.CancelEdit();
				else
					{
					dataGridView1.CommitEdit( DataGridViewDataErrorContexts.Commit );
					AppScope.Instance().FileDirty= true;
	                }
	
			    }
			}

		// -------------------------------------------------------
		// New row added, update the UI 
		private void dataGridView1_RowsAdded(
			object sender, DataGridViewRowsAddedEventArgs e )
			{
			// Styles each new row, since a row added by binding starts without one of the three
			// styles.
			for ( int rowIndex= e.RowIndex; rowIndex < e.RowIndex + e.RowCount; ++rowIndex )
				UpdateRowStyle( rowIndex );
            }

		// -------------------------------------------------------
		private void ProfileForm2_VisibleChanged(object sender, EventArgs e)
			{
			// Re-derives every row's style from its data each time visibility changes, whether the
			// form is shown or hidden.
			int rowIndex= 0;
			int rowCount= dataGridView1.RowCount;
			while ( rowIndex < rowCount )
				{
				UpdateRowStyle(rowIndex);
				++rowIndex;
			    }
            }

		#endregion

		#region Multilingual
		// -------------------------------------------------------
		public void SetMuiUI()
			{
			SuspendLayout();
			int langId= AppScope.Instance().langId;
			// Column and form captions come from the app's string table for the current language,
			// replacing the designer's English texts.
			Display.HeaderText= AppScope.Instance().GetStringText( langId, 1200 );
			Enabled.HeaderText= AppScope.Instance().GetStringText( langId, 1089 );
			Selected.HeaderText= AppScope.Instance().GetStringText( langId, 1091 );
			Text= AppScope.Instance().GetStringText( langId, 1139 );
			ResumeLayout( false );
			PerformLayout();
			}
		#endregion
		}
	}
