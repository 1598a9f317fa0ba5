/*
 * Edits menu settings kept in a byte buffer through a grid. Each menu in the active menu table
 * gets a header row whose Setting cell chooses a preset, followed by one collapsible row per
 * option with an on-menu checkbox. AddEmptyRows lays out those rows and builds the row/menu maps
 * that UnpackData, PackData and the event handlers index with, so it must run before them.
 * UnpackData decodes the buffer (CopyDataIn) into checkbox and combo states, and PackData reads
 * the grid back into bit words and encodes them (CopyDataOut). A change of locator or of the code
 * checkbox picks a menu table, rebuilds the rows and reloads from the buffer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BaseLib;

namespace vLocFormsCpp {
	public partial class ProfileForm : CfgTabBase {
		/// <summary>
		/// Header-row markers: ExpandMenu shows index 0 for a collapsed menu and index 1 for an
		/// expanded one.
		/// </summary>
		private static string[] rowMarker = {
			"\u25b7", "\u25bd"
		};
		/// <summary>
		/// Indexed as [language][menu id][option]. Every shown option list starts with "", so
		/// option i lines up with bit i of the menu word and with combo index i. Index 0 is the
		/// blank choice.
		/// </summary>
		public static string[][][] valueOptions = {
			new string[][] {
				new string[] { "" },
				new string[] { "", "Two Selector Switches", "One Selector Switch", "Pulsed Colors", "256 color", "No Shells" },
				new string[] { "", "-4 (Name mtrack)", "-3 (Name mtruncate)", "-2 (Name pruncate)", "Occlude Info Window"},
				new string[] { "", "PageUp", "PageDown" },
				new string[] { "", "Allow Move", "Level Steps"},
				new string[] { "", "-4 (Name index)", "-3 (Value index)", "-2 (Cursor index)", "-1 (Cursor value)", "0 (Attr value)", "1 (Used)", "2 (Preview)" },
				new string[] { "", "Level Numbers", "Level Letters", "Next Level (Raw)", "Next Level (Proc)" },
				new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "Selectable Menu" },
				new string[] { "", "Cursor", "Color", "Attribute", "?", "mTrack Info", "Mouse Point", "Judget Info", "Level Numbers", "Visible Route", "Frame Id", "Play Buttons" },
				new string[] { "", "IntTrack", "BlockProc", "PointProc", "TrackFilter" },
				new string[] { "", "AutoReplay", "MouseView", "OpenRecent", "PlayMouse", "Step Tool", "Track Bounds"},
				new string[] { "" },
				new string[] { "" },
			},
			new string[][] {
				new string[] { "" },
				new string[] { "", "双向像素滚轮开关", "单向无级滚轮开关", "弹球彩色", "256色系统", "修拆调色"},
				new string[] { "", "-4(名称假轨)", "-3(名称截取)", "-2(坐标截取)", "地图出界不显示"},
				new string[] { "", "地图前翻页", "地图后翻页" },
				new string[] { "", "用鼠标移动", "地图步进浏览"},
				new string[] { "", "-4(名称索引)", "-3(数值索引)", "-2(光标索引)", "-1(光标数值)", "0(对象数值)", "1(标记状态)", "2(预览状态)" },
				new string[] { "", "级数字红显示", "级数字蓝显示", "下一级(优化)", "下一级(实际)" },
				new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "菜单可筛选" },
				new string[] { "", "光标键盘", "彩色键盘", "彩色轨迹", "彩色变线", "标尺弹出", "坐标弹出", "查看评分", "级数字选择", "光滑走线", "分片号显示", "播放器控制" },
				new string[] { "", "内码轨迹", "分块路线", "分片路线", "筛选路线" },
				new string[] { "", "标准对战", "播放模式", "补刻回放", "补刻鼠标", "查分工具", "最多次击" },
				new string[] { "" },
				new string[] { "" },
			}
		};

		/// <summary>
		/// Gives each of the 25 display languages its table: English, but Chinese (langIndex 16)
		/// has its own.
		/// </summary>
		static ProfileForm () {
			// The field initializer runs before this body, so slots 0 and 1 still hold the two
			// literal tables here.
			string[][] english = valueOptions[0], chinese = valueOptions[1];
			// The 25 slots share one array reference, so a change made through one language's slot
			// shows in every slot that holds the English table.
			valueOptions = new string[25][][];
			for ( int i = 0; i < valueOptions.Length; ++i )
				valueOptions[i] = english;
			valueOptions[16] = chinese;
		}

		/// <summary>
		/// Both hold 17 words, one per ProfileItem value, and are indexed through DataOffset rather
		/// than by menu id.
		/// </summary>
		ushort[] menuData;
		ushort[] presetData;
		ProfileItem[] menuTable;
		/// <summary>
		/// rowToMenu gives the menu id owning each grid row. menuToRow gives the header row of each
		/// menu id. Both are rebuilt by AddEmptyRows.
		/// </summary>
		int[] rowToMenu;
		int[] menuToRow;
		bool[] menuExpanded;
		/// <summary>
		/// CellValueChanged refreshes combo items only while this is true.
		/// </summary>
		bool addRowsCompleted;

		public ProfileForm () {
			bool completed = false;
			try {
				InitializeComponent( );
				SetMuiUI( );

				// 64 KiB working buffer. Only bytes 0 to 95 are read or written in this class.
				dataArray = new byte[64*1024];
				menuData = new ushort[17];
				presetData = new ushort[17];
				// One flag per menu id, sized by the option table (13 menus).
				menuExpanded = new bool[valueOptions[0].Length];
				ClearData( );

				// Uses the second menu table until the locator or the code checkbox chooses
				// another.
				menuTable = locatorMenu[1];
				AddEmptyRows( );

				AppScope.Instance( ).CfgLocator.Changed += LocatorChanged;
				dataGridView1.TopLeftHeaderCell.Value = "Expand";
				dataGridView1.TopLeftHeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				splitContainer1.Panel2Collapsed = true;     // hide code gen panel
				completed = true;
			}
			finally {
				// On a throw partway through construction, the base is disposed here instead of
				// being left half built.
				if ( !completed ) base.Dispose( true );
			}

		}

		public override void PackData () {
			// Commits any pending cell edit so the checkbox states read below include the last
			// change.
			dataGridView1.EndEdit( );
			int i, j, r;
			uint m;
			uint preset;
			int n;

			// clear the data
			Array.Clear( menuData, 0, menuData.Length );
			// 0xFFFF marks a preset slot as unset. CopyDataOut treats any other value as set.
			for ( n = 0; n < presetData.Length; ++n )
				presetData[n] = 0xFFFF;

			// parse visual display
			foreach ( int menuIndex in menuTable ) {

				j = menuIndex;
				r = menuToRow[j];
				m = 0;
				preset = 0xFF;
				// n includes the blank entry at index 0, so bit 0 comes from the header row's own
				// on-menu box.
				n = valueOptions[AppScope.Instance( ).langIndex][j].Length;

				// option type
				i = GetComboIndex( j );
				// GetComboIndex returns 0 for a blank choice and -1 if nothing is found, so only a
				// real option is stored, zero-based. For example, "Pulsed Colors" is at index 3 of
				// ColorOption, giving preset 2.
				if ( i > 0 ) {
					preset = (uint)( i - 1 );
				}

				uint v = 1;
				// Bit i comes from row menuToRow[j]+i. For example, a header that is on, with
				// options 1 and 3 checked, gives m = 0x0B.
				for ( i = 0; i < n; ++i, ++r, v <<= 1 ) {
					if ( dataGridView1.GetCheckBoxState( r ) ) {
						m |= v;
					}
				}

				// list type
				if ( IsSelectMenu( j ) ) {
					// Selection checkboxes go from bit 8 upward: option 1 sets bit 8, option 2
					// sets bit 9.
					r = menuToRow[j] + 1;
					for (int k=1;k<n;++k) {
						bool selected = dataGridView1.GetCheckBoxState(r, 2);
						++r;
						if (selected) preset |= 1U << (k+7);
					}
				}

				j = DataOffset( j );
				menuData[j] = (ushort)m;
				// A menu with nothing on it stores no preset, even if a combo value or selection
				// was chosen.
				if ( m == 0 )
					preset = 0xFFFF;
				presetData[j] = (ushort)preset;
				// Menus with more than 16 rows put bits 16 and up into the following word.
				if ( n > 16 ) menuData[j + 1] = (ushort)( m >> 16 );
			}

			CopyDataOut( );
		}

		public override void UnpackData () {

			// Drops any uncommitted edit so it cannot be applied over the state loaded below.
			dataGridView1.CancelEdit( );
			CopyDataIn( );

			// update visual display
			int i, j, r, n, k;
			int comboIndex;
			uint m;
			foreach ( int menuIndex in menuTable ) {

				j = menuIndex;
				r = menuToRow[j];

				n = valueOptions[AppScope.Instance( ).langIndex][j].Length;

				// option type
				k = DataOffset( j );
				m = menuData[k];
				// Rebuilds the same 32-bit mask PackData split across two words.
				if ( n > 16 ) m |= (uint)( menuData[k + 1] << 16 );
				uint preset = presetData[k];
				// 0xFFFF leaves the combo blank. Otherwise the low byte plus one is the option
				// index: 0x02 gives 3, while 0xFF (no choice) gives 256, which is out of range and
				// falls back to 0.
				if ( preset == 0xFFFF ) {
					preset = 0;
					comboIndex = 0;
				}
				else {
					comboIndex = (int)( preset & 0xFF ) + 1;
					if ( comboIndex < 0 || comboIndex >= n ) comboIndex = 0;
				}

				uint v = 1;
				for ( i = 0; i < n; ++i, ++r, v <<= 1 ) {
					dataGridView1.SetCheckBoxState( r, ( v & m ) != 0 );
				}

				// list type
				if ( IsSelectMenu( j ) ) {
					r = menuToRow[j] + 1;
					for (i=1;i<n;++i) {
						dataGridView1.SetCheckBoxState( r, 2, ( preset & ((1 << (i+7))) ) != 0 );
						++r;
					}
				}

				// Must follow the checkbox updates: UpdateComboItems lists only checked options,
				// and SetComboIndex then blanks any stored choice that is not among them.
				UpdateComboItems( j );
				SetComboIndex( j, comboIndex );
			}

			dataGridView1.CurrentCell = null;	
			dataLoaded = true;
		}

		// this adds rows for combo box and list selections for every menu item
		void AddEmptyRows () {
			int i, j, r;
			int n = 0;
			// Rows.Clear and the row adds below raise grid events. CellValueChanged checks this
			// flag before calling UpdateComboItems.
			addRowsCompleted = true;
			dataGridView1.Rows.Clear( );

			for ( i = 0; i < menuTable.Length; ++i ) {
				j = (int)menuTable[i];
				// Per menu, one header row, then one item row for each option after the blank
				// entry.
				dataGridView1.AddComboBoxRow( valueOptions[AppScope.Instance( ).langIndex][j] );
				++n;
				for ( r = 1; r < valueOptions[AppScope.Instance( ).langIndex][j].Length; ++r ) {
					AddItemRow( valueOptions[AppScope.Instance( ).langIndex][j][r], IsSelectMenu( j ) );
					++n;
				}
			}
			rowToMenu = new int[n];
			// Indexed by menu id. Ids not in the current table keep row 0.
			menuToRow = new int[valueOptions[AppScope.Instance( ).langIndex].Length];

			// Example with the second table: PointerOption (1 entry) is row 0; ColorOption (6
			// entries) has header row 1 and options in rows 2 to 6; RouteMarking is row 7.
			n = 0;
			for ( i = 0; i < menuTable.Length; ++i ) {
				r = (int)menuTable[i];
				menuToRow[r] = n;
				for ( j = 0; j < valueOptions[AppScope.Instance( ).langIndex][r].Length; ++j ) {
					rowToMenu[n] = r;
					if ( j > 0 ) {
						dataGridView1.Rows[n].Visible = false;
					}
					++n;
				}
			}

			for ( i = 0; i < menuTable.Length; ++i ) {
				j = (int)menuTable[i];
				UpdateComboItems( j );
				ExpandMenu( j, false );
			}
			addRowsCompleted = true;
		}

		private DataGridViewComboBoxCell GetComboCell (int menuIndex) {
			int r = menuToRow[menuIndex];
			// The preset combo lives in column 2 of the header row. The result is null if that
			// cell is not a combo.
			return dataGridView1.Rows[r].Cells[2] as DataGridViewComboBoxCell;
		}

		private void UpdateComboItems (int menuIndex) {

			DataGridViewComboBoxCell c = GetComboCell( menuIndex );
			int n, r;
			if ( c != null ) {
				c.Items.Clear( );
				// The blank choice is always offered. Other options appear only while their
				// on-menu box is checked.
				c.Items.Add( "" );
				r = menuToRow[menuIndex] + 1;
				for (  n = 1; n < valueOptions[AppScope.Instance( ).langIndex][menuIndex].Length; ++n ) {
					bool onMenu = dataGridView1.GetCheckBoxState( r );
					++r;
					if ( onMenu ) c.Items.Add( valueOptions[AppScope.Instance( ).langIndex][menuIndex][n] );
				}
				// A value no longer offered is reset to blank rather than left invalid.
				if ( c.Value == null || c.Items.IndexOf( c.Value ) < 0 ) c.Value = "";
			}
		}

		private void SetComboIndex (int menuIndex, int comboIndex) {
			DataGridViewComboBoxCell c = GetComboCell( menuIndex );
			if ( c != null ) {
				string cs = valueOptions[AppScope.Instance( ).langIndex][menuIndex][comboIndex];
				// Index 0 resolves to "", which sits at item position 0 and is not > 0, so it also
				// lands in the else branch and gives blank.
				if ( c.Items.IndexOf( cs ) > 0 ) {
					c.Value = cs;
				}
				else {
					c.Value = "";
				}
			}
		}

		private int GetComboIndex (int menuIndex) {
			DataGridViewComboBoxCell c = GetComboCell( menuIndex );
			if ( c != null && c.Value != null )
				return Array.IndexOf( valueOptions[AppScope.Instance( ).langIndex][menuIndex],c.Value ) ;
			return ( -1 );
		}

		// adds one attrib entry
		private void AddItemRow (string attributeName, bool selectable) {

			DataGridViewRow dataGridViewRow = new DataGridViewRow( );

			DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell( );
			nameCell.Value = attributeName;
			dataGridViewRow.Cells.Add( nameCell );

			DataGridViewCheckBoxCell checkCell = new DataGridViewCheckBoxCell( );
			checkCell.Value = false;
			dataGridViewRow.Cells.Add( checkCell );

			// Column 2 becomes a centred checkbox for selectable menus, otherwise a grey read-only
			// empty cell, so every row has the three columns.
			if ( selectable ) {
				DataGridViewCheckBoxCell selectCell = new DataGridViewCheckBoxCell( );
				selectCell.Value = false;
				selectCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				dataGridViewRow.Cells.Add( selectCell );

			}
			else {
				DataGridViewTextBoxCell selectCell = new DataGridViewTextBoxCell( );
				dataGridViewRow.Cells.Add( selectCell );
				selectCell.ReadOnly = true;
				selectCell.Style.BackColor = Color.LightGray;

			}

			dataGridView1.Rows.Add( dataGridViewRow );

		}

		private void CopyDataOut () {

			// shufle 'uint16' fields
			int i, j;
			byte isSet = 0;
			// Menu words start at byte 2, low byte first and bitwise inverted, so a zero word is
			// written as 0xFF 0xFF. The 17 words fill bytes 2 to 35.
			j = 2;
			foreach ( uint field in menuData ) {
				if ( field != 0 ) isSet = 1;
				dataArray[j++] = (byte)~field;
				dataArray[j++] = (byte)( ~field >> 8 );
			}
			// Preset words start at byte 62 and are not inverted. They fill bytes 62 to 95.
			i = 2 + 0x3C;
			foreach ( uint field in presetData ) {
				if ( field != 0xFFFF ) isSet = 1;
				dataArray[i++] = (byte)field;
				dataArray[i++] = (byte)( field >> 8 );
			}

			// Byte 0 is 0xFF when nothing is set and 0xFE otherwise.
			dataArray[0] = (byte)~isSet;
			if ( isSet != 0 ) {
				// DataOffset(VisibleRoute) is 9, giving byte offset 18; the writes land at 20, 80 and 81
				// inside the menu and preset areas.
				j = DataOffset( (int)ProfileItem.VisibleRoute ) * 2;
				// After CopyDataIn inverts it, the low byte of the VisibleRoute menu word reads
				// back as 0x07, and its preset word reads back as 1.
				dataArray[j + 2] = 0xF8;
				dataArray[j + 0x3E] = 1;
				dataArray[j + 0x3F] = 0;
			}
		}

		private void CopyDataIn () {
			// unshufle 'uint16' fields
			int i, j;
			// Inverse of CopyDataOut: menu words are inverted back, preset words are taken as they
			// are.
			j = 2;
			for ( i = 0; i < menuData.Length; ++i ) {
				uint field = dataArray[j++];
				field |= (uint)dataArray[j++] << 8;
				menuData[i] = (ushort)~field;
			}

			j = 2 + 0x3C;
			for ( i = 0; i < presetData.Length; ++i ) {
				uint field = dataArray[j++];
				field |= (uint)dataArray[j++] << 8;
				presetData[i] = (ushort)field;
			}
		}

		/// <summary>
		/// These menus can expand even while the header's on-menu box is unchecked.
		/// </summary>
		private bool IsAlwaysExpandable(int menuIndex) {
			switch ( menuIndex ) {
				case (int)ProfileItem.MemberSelection:
				case (int)ProfileItem.PlayButtons:
				case (int)ProfileItem.FrameId:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Only this menu gets selection checkboxes in column 2 and preset bits 8 and up.
		/// </summary>
		private bool IsSelectMenu(int menuIndex) {
			switch ( menuIndex ) {
				case (int)ProfileItem.MemberSelection:
					return true;
			}
			return false;
		}

		private bool IsSubMenuRow(int rowIndex) {
			// Any row after its menu's header row is an option row.
			return rowIndex > menuToRow[rowToMenu[rowIndex]];
		}

		private int DataOffset(int menuIndex) {
			// DmCurrentLive shares word 3. Ids above 11 shift up by one: RouteMarking (12) uses
			// word 13 and MarkerType (15) uses word 16.
			if ( menuIndex == (int)ProfileItem.DmCurrentLive ) return 3;
			if ( menuIndex > 11 ) return menuIndex + 1;
			return menuIndex;
		}

		private void dataGridView1_CellFormatting (object sender, DataGridViewCellFormattingEventArgs e) {
			if ( e.ColumnIndex == 0 && IsSubMenuRow( e.RowIndex ) ) {
				// Indents option names under their header.
				e.Value = "    " + e.Value;
			}
		}
 
		private void dataGridView1_RowHeaderMouseClick (object sender, DataGridViewCellMouseEventArgs e) {
			// Option rows are ignored. A header row toggles its own menu.
			if ( !IsSubMenuRow( e.RowIndex ) ) {
				int menuIndex = rowToMenu[e.RowIndex];
				ExpandMenu( menuIndex, !menuExpanded[menuIndex] );
			}
		}

		private void dataGridView1_CurrentCellDirtyStateChanged (object sender, EventArgs e) {
			if ( dataGridView1.IsCurrentCellDirty ) {
				// Commits a checkbox click at once so CellValueChanged fires without waiting for
				// the cell to lose focus.
				dataGridView1.CommitEdit( DataGridViewDataErrorContexts.Commit );
				AppScope.Instance( ).FileDirty = true;
			}
		}

		private void dataGridView1_CellValueChanged (object sender, DataGridViewCellEventArgs e) {
			int r = e.RowIndex;
			// Only on-menu changes on option rows change which presets the combo may offer.
			if ( addRowsCompleted && e.ColumnIndex == 1 && IsSubMenuRow( r ) ) {
				UpdateComboItems( rowToMenu[r] );
			}
		}

		private void LocatorChanged (object sender, EventArgs e) {
			Locator locator = sender as Locator;
			if ( locator != null && locator.IsConfigurable ) {
				if ( checkBoxCodeEnable.Checked ) {
					// full menu
					menuTable = locatorMenu[0];
				}
				else {
					// partial; a type with no menu of its own gets the full menu
					int ver = (int)locator.Value - 2;
					menuTable = ( ver >= 0 && ver < locatorMenu.Length ) ? locatorMenu[ver] : locatorMenu[0];
				}
				// Rows and maps are rebuilt first because UnpackData indexes through menuToRow.
				AddEmptyRows( );
				UnpackData( );
			}
		}

		private void btnCode_Click (object sender, EventArgs e) {
			SaveFileDialog dialog = new SaveFileDialog( );
			dialog.Filter = "C Files (*.c)|*.c|All Files (*.*)|*.*";
			if ( dialog.ShowDialog( ) == DialogResult.OK ) {
				// Writes whatever GenerateCode emits into the chosen file.
				StreamWriter writer = new FileInfo( dialog.FileName ).CreateText( );
				GenerateCode( writer );
				writer.Close( );
			}
		}

		private void checkBoxCodeEnable_CheckedChanged (object sender, EventArgs e) {
			btnCode.Enabled = checkBoxCodeEnable.Checked;
			Locator locator = AppScope.Instance( ).CfgLocator;
			if ( locator.IsConfigurable ) {
				// LocatorChanged picks the full menu while code is enabled, else the locator's own
				LocatorChanged( locator, e );
				return;
			}
			// full menu
			menuTable = locatorMenu[0];
			AddEmptyRows( );
			UnpackData( );
		}

		/// <summary>
		/// The integer value is the index into each language's option table and, through
		/// DataOffset, into the data words.
		/// </summary>
		enum ProfileItem
			{
			PointerOption, ColorOption, AttributeOption,
			SizingOption, NavigationOption, UsageOption, ColorLegend,
			MemberSelection, InfoLabels, VisibleRoute, FrameId, 
			PlayButtons, RouteMarking, FrequencyMenu, MarkerLocate,
			MarkerType, DmCurrentLive
			}

		/// <summary>
		/// Row order follows the order in these tables. The second table has RouteMarking in place
		/// of SizingOption and lists some menus in a different order.
		/// </summary>
		static ProfileItem[][] locatorMenu = {
			new ProfileItem[] { 
				ProfileItem.PointerOption,
				ProfileItem.ColorOption,
				ProfileItem.AttributeOption,
				ProfileItem.SizingOption,
				ProfileItem.NavigationOption,
				ProfileItem.UsageOption,
				ProfileItem.ColorLegend,
				ProfileItem.MemberSelection,
				ProfileItem.InfoLabels,
				ProfileItem.VisibleRoute,
				ProfileItem.FrameId,
				ProfileItem.PlayButtons
			},
			new ProfileItem[] {
				ProfileItem.PointerOption,
				ProfileItem.ColorOption,
				ProfileItem.RouteMarking,    
				ProfileItem.UsageOption,
				ProfileItem.NavigationOption,
				ProfileItem.AttributeOption,
				ProfileItem.ColorLegend,
				ProfileItem.MemberSelection,
				ProfileItem.InfoLabels,
				ProfileItem.VisibleRoute,
				ProfileItem.FrameId,
				ProfileItem.PlayButtons
			}
		};

		/// <summary>
		/// Shows or hides a menu's option rows, marking its header row. A menu opens only while it
		/// is on the menu, unless it is always expandable.
		/// </summary>
		private void ExpandMenu (int menuIndex, bool expand) {
			int r = menuToRow[menuIndex];
			int n = valueOptions[AppScope.Instance( ).langIndex][menuIndex].Length;
			// Expansion also needs at least one option beyond the blank entry.
			expand = expand && n > 1 && ( IsAlwaysExpandable( menuIndex ) || dataGridView1.GetCheckBoxState( r ) );
			menuExpanded[menuIndex] = expand;
			// Menus with no options show no marker.
			dataGridView1.Rows[r].HeaderCell.Value = ( n > 1 ) ? rowMarker[expand ? 1 : 0] : "";
			// Relies on AddEmptyRows placing a menu's option rows directly after its header.
			for ( int i = 1; i < n; ++i )
				dataGridView1.Rows[r + i].Visible = expand;
		}

		public void SetMuiUI()
		{
			this.SuspendLayout();

			AppScope appScope = AppScope.Instance( );
			// Each caption is looked up by numeric string id for the current language.
			dataGridView1.Columns["MenuItem"].HeaderText =	appScope.GetStringText(appScope.langId, 1199);
			dataGridView1.Columns["Enabled"].HeaderText =	appScope.GetStringText(appScope.langId, 1089);

			dataGridView1.Columns["Setting"].HeaderText = appScope.GetStringText(appScope.langId, 1136);
			checkBoxCodeEnable.Text = appScope.GetStringText(appScope.langId, 1137);
			btnCode.Text = appScope.GetStringText(appScope.langId, 1084);
			this.Text = appScope.GetStringText(appScope.langId, 1138);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
