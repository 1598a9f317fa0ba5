using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using BaseLib;

namespace vLocFormsCpp
{
	public partial class ProfileForm2 : CfgTabBase
		{
		private DataGridViewCellStyle cellStyleNormal;
		private DataGridViewCellStyle cellStyleDisabled;
		private DataGridViewCellStyle cellStyleSelected;
		/// <summary>
		/// Set only through frequencyTable, which also rebinds the grid to a view showing only rows
		/// whose Enabled is 'True'.
		/// </summary>
		private DataTable _frequencyTable;
		private DataView dataView1;
		private DataGridView dataGridView1;
		private DataGridViewTextBoxColumn Display;
		private DataGridViewCheckBoxColumn Enabled;
		private DataGridViewCheckBoxColumn Selected;
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
			{
			DataGridViewCellStyle headerCellStyle= new DataGridViewCellStyle();
			this.dataGridView1 = new DataGridView();
			this.Display = new DataGridViewTextBoxColumn();
			this.Enabled = new DataGridViewCheckBoxColumn();
			this.Selected = new DataGridViewCheckBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			headerCellStyle.BackColor = SystemColors.Control;
			headerCellStyle.Font = new Font( "Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
			headerCellStyle.ForeColor = SystemColors.WindowText;
			headerCellStyle.SelectionBackColor = SystemColors.Highlight;
			headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
			headerCellStyle.WrapMode = DataGridViewTriState.True;
			this.dataGridView1.ColumnHeadersDefaultCellStyle = headerCellStyle;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange( new DataGridViewColumn[] {
				this.Display,
				this.Enabled,
				this.Selected} );
			this.dataGridView1.Dock = DockStyle.Fill;
			this.dataGridView1.Location = new Point( 0, 0 );
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowTemplate.Height = 24;
			this.dataGridView1.Size = new Size( 417, 335 );
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler( this.dataGridView1_CellValueChanged );
			this.dataGridView1.RowsAdded += new DataGridViewRowsAddedEventHandler( this.dataGridView1_RowsAdded );
			this.dataGridView1.CurrentCellDirtyStateChanged += new EventHandler( this.dataGridView1_CurrentCellDirtyStateChanged );
			// 
			// Display
			// 
			this.Display.DataPropertyName = "UserDisplay";
			this.Display.HeaderText = "Frequency";
			this.Display.Name = "Display";
			this.Display.ReadOnly = true;
			this.Display.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.Display.Width = 120;
			// 
			// Enabled
			// 
			this.Enabled.DataPropertyName = "UserEnabled";
			this.Enabled.HeaderText = "On Menu";
			this.Enabled.Name = "Enabled";
			// 
			// Selected
			// 
			this.Selected.DataPropertyName = "UserSelected";
			this.Selected.HeaderText = "On f-Key";
			this.Selected.Name = "Selected";
			// 
			// ProfileForm2
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size( 417, 335 );
			this.Controls.Add( this.dataGridView1 );
			this.Name = "ProfileForm2";
			this.Text = "ProfileForm2";
			this.VisibleChanged += new EventHandler( this.ProfileForm2_VisibleChanged );
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout( false );
			}
		}
	}
