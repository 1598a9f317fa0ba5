/*
 * Shows and edits a list of frequency entries in a grid bound to one DataTable. The table's
 * columns are built from the grid's columns in the same order, so a grid column index and a table
 * column index name the same field. Rows come from packed value and status words through
 * UnpackFreqItem, from an XML file, or from user edits. The grid handlers keep row colours, the
 * mirrored UserSelected field, the Move buttons and the Frequency sort arrow in step with the
 * table. SetMuiUI must run first because it supplies the localized headers and the passive-mode
 * and bandwidth choices that later steps read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Xml;
using System.IO;

using BaseLib;

namespace vLocFormsCpp
{
  public partial class FrequencyForm : CfgTabBase
  {
    /// <summary>
    /// Row colours picked by UpdateRowStyle. cellStyleNormal is the grid's own RowsDefaultCellStyle
    /// object, and the other two are copies of it recoloured grey or green in the constructor.
    /// </summary>
    private DataGridViewCellStyle cellStyleNormal, cellStyleDisabled, cellStyleSelected;
    private DataGridView dataGridView1;
    /// <summary>
    /// Bound to dataGridView1 as its DataSource. Each column is named after a grid column's
    /// DataPropertyName and sits at the same index as that grid column, which several handlers rely
    /// on when they mix grid and table indexes.
    /// </summary>
    public DataTable frequencyTable;
    private Button btnFileOpen;
    private SplitContainer splitContainer1;
    private Button btnFileSave;
    private Button btnCode;
    private ListBox listBoxViewLanguages;
    private Label label1;
    private Button btnRowUp;
    private Button btnRowDown;
    private Label label2;
    /// <summary>
    /// These are declared in the order the designer adds them to the grid: UserDisplay is column 0,
    /// Frequency 4, Enabled 5, Selected 6, Bandwidth 14 and English 15, followed by German at 16
    /// through Latvian at 40. Code that finds "EN" and counts from it depends on this order.
    /// </summary>
    private DataGridViewTextBoxColumn UserDisplay;
    private DataGridViewCheckBoxColumn UserEnabled;
    private DataGridViewCheckBoxColumn UserSelected;
    private DataGridViewComboBoxColumn PassiveMode;
    private DataGridViewTextBoxColumn Frequency;
    private DataGridViewCheckBoxColumn Enabled;
    private DataGridViewCheckBoxColumn Selected;
    private DataGridViewCheckBoxColumn SD1;
    private DataGridViewCheckBoxColumn SD2;
    private DataGridViewCheckBoxColumn SignalSelect;
    private DataGridViewCheckBoxColumn FaultFind8K;
    private DataGridViewCheckBoxColumn FaultFind;
    private DataGridViewCheckBoxColumn MilliHertz;
    private DataGridViewCheckBoxColumn LoTrack;
    private DataGridViewComboBoxColumn Bandwidth;
    private DataGridViewTextBoxColumn English;
    private DataGridViewTextBoxColumn German;
    private DataGridViewTextBoxColumn Dutch;
    private DataGridViewTextBoxColumn French;
    private DataGridViewTextBoxColumn Polish;
    private DataGridViewTextBoxColumn Italian;
    private DataGridViewTextBoxColumn Spanish;
    private DataGridViewTextBoxColumn Swedish;
    private DataGridViewTextBoxColumn Lithuanian;
    private DataGridViewTextBoxColumn Russian;
    private DataGridViewTextBoxColumn Romanian;
    private DataGridViewTextBoxColumn Slovenian;
    private DataGridViewTextBoxColumn Serbian;
    private DataGridViewTextBoxColumn Croatian;
    private DataGridViewTextBoxColumn Czech;
    private DataGridViewTextBoxColumn Hungarian;
    private DataGridViewTextBoxColumn Chinese;
    private DataGridViewTextBoxColumn Japanese;
    private DataGridViewTextBoxColumn Norwegian;
    private DataGridViewTextBoxColumn Finnish;
    private DataGridViewTextBoxColumn Turkish;
    private DataGridViewTextBoxColumn Korean;
    private DataGridViewTextBoxColumn Danish;
    private DataGridViewTextBoxColumn Greek;
    private DataGridViewTextBoxColumn Portuguese;
    private DataGridViewTextBoxColumn Latvian;
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Builds the table schema from the grid, binds it and sets the first language view; each step
	/// reads what the one before it set.
	/// </summary>
	public FrequencyForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

    // Runs before the table and the list box are built. It sets the DataPropertyName values that
    // become table column names, the HeaderText values the list box copies, and the PassiveMode
    // and Bandwidth items that UnpackFreqItem indexes into.
    SetMuiUI();

    frequencyTable = new DataTable("vxFreqItem");
    int columnIndex;
    // Adds one table column per grid column, in grid order, named by DataPropertyName. Every
    // column is made NotSortable here, which overrides the Automatic sort mode the designer gives
    // some columns. Columns not typed below stay strings, so PassiveMode and Bandwidth store the
    // chosen item's text.
    for (columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++) {
      dataGridView1.Columns[columnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
      frequencyTable.Columns.Add(dataGridView1.Columns[columnIndex].DataPropertyName);
      // Check box columns hold bool, the only value Mono's check box cell reads.
      if (dataGridView1.Columns[columnIndex] is DataGridViewCheckBoxColumn)
        frequencyTable.Columns[columnIndex].DataType = typeof(Boolean);
    }
    // With Programmatic, a header click sorts nothing by itself;
    // dataGridView1_ColumnHeaderMouseClick does the sort and sets the arrow.
    dataGridView1.Columns["Frequency"].SortMode = DataGridViewColumnSortMode.Programmatic;
    // UInt32 makes sorting numeric, so 500 comes before 1000 rather than after it as text would.
    frequencyTable.Columns["Frequency"].DataType = Type.GetType("System.UInt32");

    // This is the grid's style object itself, not a copy. The two styles below are copies made
    // from it, so their font and alignment match until their colours are changed.
    cellStyleNormal = dataGridView1.RowsDefaultCellStyle;
    cellStyleDisabled = new DataGridViewCellStyle(cellStyleNormal);
    cellStyleDisabled.BackColor = System.Drawing.Color.LightGray;
    cellStyleDisabled.ForeColor = System.Drawing.Color.DarkGray;
    cellStyleSelected = new DataGridViewCellStyle(cellStyleNormal);
    cellStyleSelected.BackColor = System.Drawing.Color.LightGreen;
    // Binding happens only after every table column exists, and each designer column's
    // DataPropertyName names one of them.
    dataGridView1.DataSource = frequencyTable;
    // Mono raises RowStateChanged before the row counts in SelectedRows.
    dataGridView1.SelectionChanged += (s, e) => dataGridView1_RowStateChanged(s, null);
    GridDirtyState.Follow(dataGridView1);

    // The list holds "English only" at index 0, then one entry per column after EN (German first,
    // Latvian last) using the localized HeaderText, then "All" last.
    // listBoxViewLanguages_SelectedIndexChanged depends on this layout to map a list index back to
    // a grid column.
    listBoxViewLanguages.Items.Add("English only");
    for (columnIndex = frequencyTable.Columns.IndexOf("EN") + 1; columnIndex < dataGridView1.ColumnCount; columnIndex++) {
      listBoxViewLanguages.Items.Add(dataGridView1.Columns[columnIndex].HeaderText);
    }
    listBoxViewLanguages.Items.Add("All");
    // Setting index 0 raises SelectedIndexChanged, which hides every translation column except
    // English when the form opens.
    listBoxViewLanguages.SelectedIndex = 0;

    // Each new form gets a zero-filled buffer of 0x10000 (65536) bytes.
    dataArray = new Byte[0x10000];
  }

  /// <summary>
  /// The row count is cast to 16 bits, so it comes through unchanged only up to 65535 rows; a count
  /// of 65536 would read as 0.
  /// </summary>
  public UInt16 GetNumFreqs() {
    return (UInt16)frequencyTable.Rows.Count;
  }

  /// <summary>
  /// Returns the English text of row i. The as cast gives null when the cell holds DBNull, and an
  /// index at or past the row count throws.
  /// </summary>
  public String GetFrequencyName(UInt16 i) {
    return frequencyTable.Rows[i][frequencyTable.Columns.IndexOf("EN")] as String;
  }

  /// <summary>
  /// Turns one packed entry into a table row. value is both the frequency and the key for the
  /// passive mode, status carries the flag bits and the bandwidth field, and display becomes both
  /// the hidden UserDisplay text and the English name.
  /// </summary>
  protected void UnpackFreqItem(UInt32 value, UInt32 status, String display) {
    UInt32[] toneModes = new UInt32[3] { 0, 1, 5 };
    // A value of 0, 1 or 5 is found at position 0, 1 or 2, and the +1 skips the blank first item,
    // so 5 picks PassiveMode.Items[3]. Any other value gives IndexOf -1 and so item 0, the blank
    // entry SetMuiUI puts first.
    Object toneMode = PassiveMode.Items[Array.IndexOf(toneModes, value) + 1];
    // These locals hide the column fields of the same names inside this method; PassiveMode and
    // Bandwidth are not hidden and still mean the grid columns. A flag left null is stored as
    // DBNull, which GetCheckBoxData reads as false.
    ValueType UserEnabled = null, UserSelected = null, SD1 = null, SD2 = null, SignalSelect = null,
              FaultFind8K = null, FaultFind = null, MilliHertz = null, LoTrack = null;

    // Bits 31 and 0 are read as they stand: a set bit means true.
    if ((status & 0x80000000) != 0)
      UserEnabled = true;
    if ((status & 0x1) != 0)
      UserSelected = true;
    // After the inversion, each flag below is true when its bit was clear in the original word.
    // For example, an original status of 0x80000001 has bits 1 to 11 clear, so all seven flags
    // come out true.
    status = ~status;
    if ((status & 0x2) != 0)
      SD1 = true;
    if ((status & 0x4) != 0)
      SD2 = true;
    if ((status & 0x100) != 0)
      SignalSelect = true;
    if ((status & 0x200) != 0)
      FaultFind8K = true;
    if ((status & 0x400) != 0)
      FaultFind = true;
    if ((status & 0x800) != 0)
      MilliHertz = true;
    if ((status & 0x8) != 0)
      LoTrack = true;

    // The bandwidth field is inverted bits 4 to 7. With the four items SetMuiUI adds, Count - 1 is
    // 3, so bw 0, 1 or 2 picks item 1, 2 or 3. For example, original bits 4 to 7 of 0xE invert to
    // 1 and pick item 2. A field of 3 or more, or a value below 20, falls back to the blank item
    // 0.
    Int32 bw = (Int32)((status >> 4) & 0xF);
    if (bw >= (Bandwidth.Items.Count - 1) || value < 20) {
      bw = -1;  // use first entry in the list.
    }
    Object bandwidth = Bandwidth.Items[bw + 1];

    // Sixteen values fill table columns 0 to 15 in order: UserDisplay, UserEnabled, UserSelected,
    // PassiveMode, Frequency, then UserEnabled and UserSelected again for Enabled and Selected,
    // the seven inverted flags, Bandwidth, and display again for EN. Rows.Add leaves every column
    // after EN empty.
    Object[] rowFields = new Object[16] {
      display,
      UserEnabled, UserSelected, 
      toneMode,
      value,
      UserEnabled, UserSelected, SD1, SD2, SignalSelect, FaultFind8K, FaultFind, MilliHertz, LoTrack,
      bandwidth,
      display
    };
    // Adding to the bound table also adds a grid row, so dataGridView1_RowsAdded colours it and
    // clears the sort arrow.
    frequencyTable.Rows.Add(rowFields);
  }

  /// <summary>
  /// DBNull, which unset flag cells hold, reads as false; any other value goes through
  /// Convert.ToBoolean.
  /// </summary>
  protected Boolean GetCheckBoxData(DataRow row, String dataPropertyName) {
    Object data = row[dataPropertyName];
    Boolean value = false;
    if (!Convert.IsDBNull(data))
      value = Convert.ToBoolean(data);
    return value;
  }

  /// <summary>
  /// Reorders the stored rows themselves rather than a view, so row positions, and anything reading
  /// rows by index such as GetFrequencyName, follow the new order. SortOrder.None returns before
  /// anything is touched.
  /// </summary>
  protected void SortFrequencyTable(SortOrder order) {
    String sortString = "Frequency";
    if (order == SortOrder.Ascending)
      sortString += " ASC";
    else if (order == SortOrder.Descending)
      sortString += " DESC";
    else
      return;
    // The filter "true" keeps every row, and the sort string orders them by their UInt32 Frequency
    // values.
    DataRow[] sortedRecs = frequencyTable.Select("true", sortString);
    Int32 NumRecs = sortedRecs.Length;
    // The sorted values are first copied into a clone of the schema, so they no longer depend on
    // the rows that Rows.Clear below removes from frequencyTable.
    DataTable sortedTable = frequencyTable.Clone();
    for (Int32 rowIndex = 0; rowIndex < NumRecs; rowIndex++) {
      DataRow newRow = sortedTable.NewRow();
      newRow.ItemArray = sortedRecs[rowIndex].ItemArray;
      sortedTable.Rows.Add(newRow);
    }

    // Rows are cleared and re-added into the same table object, so the grid stays bound to
    // frequencyTable; each re-added row passes through dataGridView1_RowsAdded.
    frequencyTable.Rows.Clear();
    for (Int32 rowIndex = 0; rowIndex < NumRecs; rowIndex++) {
      DataRow newRow = frequencyTable.NewRow();
      newRow.ItemArray = sortedTable.Rows[rowIndex].ItemArray;
      frequencyTable.Rows.Add(newRow);
    }
  }

  /// <summary>
  /// Clears the arrow on the Frequency header. It is called when rows are added or moved, because
  /// the rows may then no longer match the order the arrow claims.
  /// </summary>
  protected void SortGlyphNone() {
    DataGridViewColumn col = dataGridView1.Columns["Frequency"];
    if (col != null)
      col.HeaderCell.SortGlyphDirection = SortOrder.None;
  }

  #region Windows Form Designer generated code
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent() {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrequencyForm));
      this.dataGridView1 = new System.Windows.Forms.DataGridView();
      this.UserDisplay = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.UserEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.UserSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.PassiveMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.Frequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.Selected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.SD1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.SD2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.SignalSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.FaultFind8K = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.FaultFind = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.MilliHertz = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.LoTrack = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.Bandwidth = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.English = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.German = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Dutch = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.French = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Polish = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Italian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Spanish = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Swedish = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Lithuanian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Russian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Romanian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Slovenian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Serbian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Croatian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Czech = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Hungarian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Chinese = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Japanese = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Norwegian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Finnish = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Turkish = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Korean = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Danish = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Greek = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Portuguese = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Latvian = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.btnFileOpen = new System.Windows.Forms.Button();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.btnCode = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.btnRowDown = new System.Windows.Forms.Button();
      this.btnRowUp = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.listBoxViewLanguages = new System.Windows.Forms.ListBox();
      this.btnFileSave = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridView1
      // 
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserDisplay,
            this.UserEnabled,
            this.UserSelected,
            this.PassiveMode,
            this.Frequency,
            this.Enabled,
            this.Selected,
            this.SD1,
            this.SD2,
            this.SignalSelect,
            this.FaultFind8K,
            this.FaultFind,
            this.MilliHertz,
            this.LoTrack,
            this.Bandwidth,
            this.English,
            this.German,
            this.Dutch,
            this.French,
            this.Polish,
            this.Italian,
            this.Spanish,
            this.Swedish,
            this.Lithuanian,
            this.Russian,
            this.Romanian,
            this.Slovenian,
            this.Serbian,
            this.Croatian,
            this.Czech,
            this.Hungarian,
            this.Chinese,
            this.Japanese,
            this.Norwegian,
            this.Finnish,
            this.Turkish,
            this.Korean,
            this.Danish,
            this.Greek,
            this.Portuguese,
            this.Latvian});
      this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dataGridView1.Location = new System.Drawing.Point(0, 0);
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.RowTemplate.Height = 24;
      this.dataGridView1.Size = new System.Drawing.Size(913, 421);
      this.dataGridView1.TabIndex = 1;
      this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
      this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
      this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
      this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
      this.dataGridView1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridView1_RowStateChanged);
      // 
      // UserDisplay
      // 
      this.UserDisplay.DataPropertyName = "UserDisplay";
      this.UserDisplay.HeaderText = "Frequency";
      this.UserDisplay.Name = "UserDisplay";
      this.UserDisplay.Visible = false;
      // 
      // UserEnabled
      // 
      this.UserEnabled.DataPropertyName = "UserEnabled";
      this.UserEnabled.HeaderText = "On Menu";
      this.UserEnabled.Name = "UserEnabled";
      this.UserEnabled.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.UserEnabled.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.UserEnabled.Visible = false;
      this.UserEnabled.Width = 60;
      // 
      // UserSelected
      // 
      this.UserSelected.DataPropertyName = "UserSelected";
      this.UserSelected.HeaderText = "On f-Key";
      this.UserSelected.Name = "UserSelected";
      this.UserSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.UserSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.UserSelected.Visible = false;
      this.UserSelected.Width = 60;
      // 
      // PassiveMode
      // 
      this.PassiveMode.DataPropertyName = "PassiveMode";
      this.PassiveMode.HeaderText = "Passive";
      this.PassiveMode.Name = "PassiveMode";
      // 
      // Frequency
      // 
      this.Frequency.DataPropertyName = "Frequency";
      this.Frequency.HeaderText = "Frequency";
      this.Frequency.Name = "Frequency";
      // 
      // Enabled
      // 
      this.Enabled.DataPropertyName = "Enabled";
      this.Enabled.HeaderText = "On Menu";
      this.Enabled.Name = "Enabled";
      this.Enabled.Width = 60;
      // 
      // Selected
      // 
      this.Selected.DataPropertyName = "Selected";
      this.Selected.HeaderText = "On f-Key";
      this.Selected.Name = "Selected";
      this.Selected.Width = 60;
      // 
      // SD1
      // 
      this.SD1.DataPropertyName = "SD1";
      this.SD1.HeaderText = "SD";
      this.SD1.Name = "SD1";
      this.SD1.Width = 50;
      // 
      // SD2
      // 
      this.SD2.DataPropertyName = "SD2";
      this.SD2.HeaderText = "SD-H";
      this.SD2.Name = "SD2";
      this.SD2.Width = 50;
      // 
      // SignalSelect
      // 
      this.SignalSelect.DataPropertyName = "SignalSelect";
      this.SignalSelect.HeaderText = "SSel";
      this.SignalSelect.Name = "SignalSelect";
      this.SignalSelect.Width = 50;
      // 
      // FaultFind8K
      // 
      this.FaultFind8K.DataPropertyName = "FaultFind8K";
      this.FaultFind8K.HeaderText = "8KFF";
      this.FaultFind8K.Name = "FaultFind8K";
      this.FaultFind8K.Width = 50;
      // 
      // FaultFind
      // 
      this.FaultFind.DataPropertyName = "FaultFind";
      this.FaultFind.HeaderText = "FF";
      this.FaultFind.Name = "FaultFind";
      this.FaultFind.Width = 50;
      // 
      // MilliHertz
      // 
      this.MilliHertz.DataPropertyName = "MilliHertz";
      this.MilliHertz.HeaderText = "mHz";
      this.MilliHertz.Name = "MilliHertz";
      this.MilliHertz.Width = 50;
      // 
      // LoTrack
      // 
      this.LoTrack.DataPropertyName = "LoTrack";
      this.LoTrack.HeaderText = "LO Track";
      this.LoTrack.Name = "LoTrack";
      this.LoTrack.Width = 60;
      // 
      // Bandwidth
      // 
      this.Bandwidth.DataPropertyName = "Bandwidth";
      this.Bandwidth.HeaderText = "Bandwidth";
      this.Bandwidth.Name = "Bandwidth";
      this.Bandwidth.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.Bandwidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.Bandwidth.Width = 90;
      // 
      // English
      // 
      this.English.DataPropertyName = "EN";
      this.English.HeaderText = "English";
      this.English.Name = "English";
      // 
      // German
      // 
      this.German.DataPropertyName = "DE";
      this.German.HeaderText = "German";
      this.German.Name = "German";
      // 
      // Dutch
      // 
      this.Dutch.DataPropertyName = "NL";
      this.Dutch.HeaderText = "Dutch";
      this.Dutch.Name = "Dutch";
      // 
      // French
      // 
      this.French.DataPropertyName = "FR";
      this.French.HeaderText = "French";
      this.French.Name = "French";
      // 
      // Polish
      // 
      this.Polish.DataPropertyName = "PL";
      this.Polish.HeaderText = "Polish";
      this.Polish.Name = "Polish";
      // 
      // Italian
      // 
      this.Italian.DataPropertyName = "IT";
      this.Italian.HeaderText = "Italian";
      this.Italian.Name = "Italian";
      // 
      // Spanish
      // 
      this.Spanish.DataPropertyName = "ES";
      this.Spanish.HeaderText = "Spanish";
      this.Spanish.Name = "Spanish";
      // 
      // Swedish
      // 
      this.Swedish.DataPropertyName = "SV";
      this.Swedish.HeaderText = "Swedish";
      this.Swedish.Name = "Swedish";
      // 
      // Lithuanian
      // 
      this.Lithuanian.DataPropertyName = "LT";
      this.Lithuanian.HeaderText = "Lithuanian";
      this.Lithuanian.Name = "Lithuanian";
      // 
      // Russian
      // 
      this.Russian.DataPropertyName = "RU";
      this.Russian.HeaderText = "Russian";
      this.Russian.Name = "Russian";
      // 
      // Romanian
      // 
      this.Romanian.DataPropertyName = "RO";
      this.Romanian.HeaderText = "Romanian";
      this.Romanian.Name = "Romanian";
      // 
      // Slovenian
      // 
      this.Slovenian.DataPropertyName = "SL";
      this.Slovenian.HeaderText = "Slovenian";
      this.Slovenian.Name = "Slovenian";
      // 
      // Serbian
      // 
      this.Serbian.DataPropertyName = "SR";
      this.Serbian.HeaderText = "Serbian";
      this.Serbian.Name = "Serbian";
      // 
      // Croatian
      // 
      this.Croatian.DataPropertyName = "HR";
      this.Croatian.HeaderText = "Croatian";
      this.Croatian.Name = "Croatian";
      // 
      // Czech
      // 
      this.Czech.DataPropertyName = "CS";
      this.Czech.HeaderText = "Czech";
      this.Czech.Name = "Czech";
      // 
      // Hungarian
      // 
      this.Hungarian.DataPropertyName = "HU";
      this.Hungarian.HeaderText = "Hungarian";
      this.Hungarian.Name = "Hungarian";
      // 
      // Chinese
      // 
      this.Chinese.DataPropertyName = "ZH";
      this.Chinese.HeaderText = "Chinese";
      this.Chinese.Name = "Chinese";
      // 
      // Japanese
      // 
      this.Japanese.DataPropertyName = "JA";
      this.Japanese.HeaderText = "Japanese";
      this.Japanese.Name = "Japanese";
      // 
      // Norwegian
      // 
      this.Norwegian.DataPropertyName = "NO";
      this.Norwegian.HeaderText = "Norwegian";
      this.Norwegian.Name = "Norwegian";
      // 
      // Finnish
      // 
      this.Finnish.DataPropertyName = "FI";
      this.Finnish.HeaderText = "Finnish";
      this.Finnish.Name = "Finnish";
      // 
      // Turkish
      // 
      this.Turkish.DataPropertyName = "TK";
      this.Turkish.HeaderText = "Turkish";
      this.Turkish.Name = "Turkish";
      // 
      // Korean
      // 
      this.Korean.DataPropertyName = "KR";
      this.Korean.HeaderText = "Korean";
      this.Korean.Name = "Korean";
      // 
      // Danish
      // 
      this.Danish.DataPropertyName = "DA";
      this.Danish.HeaderText = "Danish";
      this.Danish.Name = "Danish";
      // 
      // Greek
      // 
      this.Greek.DataPropertyName = "Gr";
      this.Greek.HeaderText = "Greek";
      this.Greek.Name = "Greek";
      // 
      // Portuguese
      // 
      this.Portuguese.DataPropertyName = "Pt";
      this.Portuguese.HeaderText = "Portuguese";
      this.Portuguese.Name = "Portuguese";
      // 
      // Latvian
      // 
      this.Latvian.DataPropertyName = "La";
      this.Latvian.HeaderText = "Latvian";
      this.Latvian.Name = "Latvian";
      // 
      // btnFileOpen
      // 
      this.btnFileOpen.Location = new System.Drawing.Point(193, 6);
      this.btnFileOpen.Name = "btnFileOpen";
      this.btnFileOpen.Size = new System.Drawing.Size(80, 25);
      this.btnFileOpen.TabIndex = 2;
      this.btnFileOpen.Text = "Open";
      this.btnFileOpen.UseVisualStyleBackColor = true;
      this.btnFileOpen.Visible = false;
      this.btnFileOpen.Click += new System.EventHandler(this.btnFileOpen_Click);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.btnCode);
      this.splitContainer1.Panel2.Controls.Add(this.label2);
      this.splitContainer1.Panel2.Controls.Add(this.btnRowDown);
      this.splitContainer1.Panel2.Controls.Add(this.btnRowUp);
      this.splitContainer1.Panel2.Controls.Add(this.label1);
      this.splitContainer1.Panel2.Controls.Add(this.listBoxViewLanguages);
      this.splitContainer1.Panel2.Controls.Add(this.btnFileSave);
      this.splitContainer1.Panel2.Controls.Add(this.btnFileOpen);
      this.splitContainer1.Size = new System.Drawing.Size(913, 506);
      this.splitContainer1.SplitterDistance = 421;
      this.splitContainer1.TabIndex = 3;
      // 
      // btnCode
      // 
      this.btnCode.Location = new System.Drawing.Point(298, 6);
      this.btnCode.Name = "btnCode";
      this.btnCode.Size = new System.Drawing.Size(80, 25);
      this.btnCode.TabIndex = 10;
      this.btnCode.Text = "Code";
      this.btnCode.UseVisualStyleBackColor = true;
      this.btnCode.Visible = false;
      this.btnCode.Click += new System.EventHandler(this.btnCode_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(41, 25);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(37, 13);
      this.label2.TabIndex = 9;
      this.label2.Text = "Move:";
      // 
      // btnRowDown
      // 
      this.btnRowDown.AutoSize = true;
      this.btnRowDown.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.btnRowDown.Image = ((System.Drawing.Image)(resources.GetObject("btnRowDown.Image")));
      this.btnRowDown.Location = new System.Drawing.Point(89, 37);
      this.btnRowDown.Name = "btnRowDown";
      this.btnRowDown.Size = new System.Drawing.Size(38, 30);
      this.btnRowDown.TabIndex = 8;
      this.btnRowDown.UseVisualStyleBackColor = false;
      this.btnRowDown.Click += new System.EventHandler(this.btnRowDown_Click);
      // 
      // btnRowUp
      // 
      this.btnRowUp.AutoSize = true;
      this.btnRowUp.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.btnRowUp.Image = ((System.Drawing.Image)(resources.GetObject("btnRowUp.Image")));
      this.btnRowUp.Location = new System.Drawing.Point(89, 6);
      this.btnRowUp.Name = "btnRowUp";
      this.btnRowUp.Size = new System.Drawing.Size(38, 30);
      this.btnRowUp.TabIndex = 7;
      this.btnRowUp.UseVisualStyleBackColor = false;
      this.btnRowUp.Click += new System.EventHandler(this.btnRowUp_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(559, 5);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(80, 13);
      this.label1.TabIndex = 6;
      this.label1.Text = "View language:";
      // 
      // listBoxViewLanguages
      // 
      this.listBoxViewLanguages.FormattingEnabled = true;
      this.listBoxViewLanguages.Location = new System.Drawing.Point(562, 26);
      this.listBoxViewLanguages.Name = "listBoxViewLanguages";
      this.listBoxViewLanguages.Size = new System.Drawing.Size(118, 30);
      this.listBoxViewLanguages.TabIndex = 5;
      this.listBoxViewLanguages.SelectedIndexChanged += new System.EventHandler(this.listBoxViewLanguages_SelectedIndexChanged);
      // 
      // btnFileSave
      // 
      this.btnFileSave.Location = new System.Drawing.Point(193, 36);
      this.btnFileSave.Name = "btnFileSave";
      this.btnFileSave.Size = new System.Drawing.Size(80, 25);
      this.btnFileSave.TabIndex = 3;
      this.btnFileSave.Text = "Save";
      this.btnFileSave.UseVisualStyleBackColor = true;
      this.btnFileSave.Visible = false;
      this.btnFileSave.Click += new System.EventHandler(this.btnFileSave_Click);
      // 
      // FrequencyForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(913, 506);
      this.Controls.Add(this.splitContainer1);
      this.Name = "FrequencyForm";
      this.Text = " ";
      this.VisibleChanged += new System.EventHandler(this.FrequencyForm_VisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.Panel2.PerformLayout();
      this.splitContainer1.ResumeLayout(false);
      this.ResumeLayout(false);

  }
  #endregion

  /// <summary>
  /// Replaces all rows with those read from an XML file the user picks. DtdProcessing.Prohibit
  /// makes a file containing a DTD fail with an exception, and a null XmlResolver stops external
  /// resources from being fetched while parsing.
  /// </summary>
  private void btnFileOpen_Click(object sender, EventArgs e) {
    OpenFileDialog fd = new OpenFileDialog();
    fd.Filter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";
    if (fd.ShowDialog() == DialogResult.OK) {
      StreamReader stream = new FileInfo(fd.FileName).OpenText();
      XmlReaderSettings settings = new XmlReaderSettings();
      settings.DtdProcessing = DtdProcessing.Prohibit;
      settings.XmlResolver = null;
      XmlReader reader = XmlReader.Create(stream, settings);
      // The file is read into a copy first, so a file that fails to parse leaves the rows as
      // they were; the file is closed either way.
      DataTable loaded = frequencyTable.Clone();
      try {
        loaded.ReadXml(reader);
      } finally {
        reader.Close();
        stream.Close();
      }
      // The table is emptied and the loaded rows merged in only after the whole file has parsed.
      // No primary key is set on the table, so Merge appends the rows in file order.
      Refill(() => {
        frequencyTable.Rows.Clear();
        frequencyTable.Merge(loaded);
      });
    }
  }

  /// <summary>
  /// Writes every row to the chosen file with DataTable.WriteXml. The table name "vxFreqItem" is
  /// used as the row element name and the column names as field element names, the layout
  /// btnFileOpen_Click reads back into a clone of this schema.
  /// </summary>
  private void btnFileSave_Click(object sender, EventArgs e) {
    SaveFileDialog fd = new SaveFileDialog();
    fd.Filter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";
    if (fd.ShowDialog() == DialogResult.OK) {
      StreamWriter stream = new FileInfo(fd.FileName).CreateText();
      frequencyTable.WriteXml(stream);
      stream.Close();
    }
  }

  /// <summary>
  /// Chooses which translation columns after English are shown; English itself is never touched
  /// here. For example, index 0 hides columns 16 to 40, index 3 hides them and then shows column 3
  /// + 15 = 18 (French), and the last index, "All", shows every one.
  /// </summary>
  private void listBoxViewLanguages_SelectedIndexChanged(object sender, EventArgs e) {
    // The table index of EN (15) is used as a grid index, which holds because both were built in
    // the same column order.
    Int32 VisibleColumnsStart = frequencyTable.Columns.IndexOf("EN");
    Int32 selectedIndex = listBoxViewLanguages.SelectedIndex;
    Int32 itemCount = listBoxViewLanguages.Items.Count;
    Boolean displayAll = selectedIndex == (itemCount - 1);
    // Every translation column is hidden first unless "All" is chosen, so the next step only has
    // to show at most one column.
    for (Int32 columnIndex = VisibleColumnsStart + 1; columnIndex < dataGridView1.ColumnCount; columnIndex++) {
      dataGridView1.Columns[columnIndex].Visible = displayAll == true;
    }
    // Indexes between the first and last entries map one-to-one onto the columns after EN, since
    // the list was filled from those columns in order.
    if (selectedIndex > 0 && selectedIndex < (itemCount - 1)) {
      dataGridView1.Columns[selectedIndex + VisibleColumnsStart].Visible = true;
    }
  }

  /// <summary>
  /// Sets the Move buttons from the current selection. e is never read, which lets the
  /// SelectionChanged lambda pass null. With 5 rows, selecting row 4 enables only Up, selecting row
  /// 0 enables only Down, and the grid's empty new-entry row (index 5) disables both.
  /// </summary>
  private void dataGridView1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e) {
    // set row up/down button state
    Int32 rowIndex = -1;
    Boolean state;
    if (dataGridView1.SelectedRows.Count == 1) {
      rowIndex = dataGridView1.SelectedRows[0].Index;
      if (rowIndex >= frequencyTable.Rows.Count) {
        rowIndex = -1;  // occurs when last row is selected
      }
      state = (rowIndex > 0) ? true : false;
    }
    else {
      state = false;
    }
    btnRowUp.Enabled = state;

    // rowIndex is still -1 unless exactly one real row is selected, so Down is enabled only for a
    // row from 0 to Count - 2.
    state = (rowIndex >= 0 && rowIndex < (frequencyTable.Rows.Count - 1)) ? true : false;
    btnRowDown.Enabled = state;
  }

  /// <summary>
  /// Moves a row by copying its values into a new row, removing the old one and inserting the copy
  /// at toIndex. Both callers pass an adjacent index, so removing first and then inserting swaps
  /// the pair: moving 2 to 3 turns rows a,b,c,d into a,b,d,c.
  /// </summary>
  private void moveRow(Int32 fromIndex, Int32 toIndex) {
    // The copy is made before RemoveAt, while the source row is still in the table.
    DataRow newRow = frequencyTable.NewRow();
    newRow.ItemArray = frequencyTable.Rows[fromIndex].ItemArray;
    Refill(() => {
      frequencyTable.Rows.RemoveAt(fromIndex);
      frequencyTable.Rows.InsertAt(newRow, toIndex);
    });
    // The moved row is reselected and made current on its Frequency cell after the refill, so
    // further clicks keep moving the same row. The arrow is cleared because a hand-made order no
    // longer matches any sort.
    dataGridView1.Rows[toIndex].Selected = true;
    dataGridView1.CurrentCell = dataGridView1.Rows[toIndex].Cells["Frequency"];
    SortGlyphNone();
  }

  private void btnRowUp_Click(object sender, EventArgs e) {
    // Reads the first selected row. dataGridView1_RowStateChanged turns this button off unless
    // exactly one real row past the first is selected.
    Int32 currentRowIndex = dataGridView1.SelectedRows[0].Index;
    if (currentRowIndex > 0) {
      moveRow(currentRowIndex, currentRowIndex - 1);
    }
  }

  private void btnRowDown_Click(object sender, EventArgs e) {
    Int32 currentRowIndex = dataGridView1.SelectedRows[0].Index;
    // The bound is the table's row count, so the grid's new-entry row, whose index equals that
    // count, is never moved.
    if (currentRowIndex < (frequencyTable.Rows.Count - 1)) {
      moveRow(currentRowIndex, currentRowIndex + 1);
    }
  }

  /// <summary>
  /// Only a click on the Frequency header sorts. The next order is Ascending unless the arrow
  /// already shows Ascending, so repeated clicks go None, Ascending, Descending, Ascending.
  /// </summary>
  private void dataGridView1_ColumnHeaderMouseClick(object sender,
                          DataGridViewCellMouseEventArgs e) {
    DataGridViewColumn frequencyColumn = dataGridView1.Columns["Frequency"];
    if (e.ColumnIndex == frequencyColumn.Index) {
      SortOrder order = (frequencyColumn.HeaderCell.SortGlyphDirection != SortOrder.Ascending) ?
                         SortOrder.Ascending : SortOrder.Descending;
      Refill(() => SortFrequencyTable(order));
      // The arrow is set last, after the rows are re-added, because dataGridView1_RowsAdded clears
      // it whenever rows are added.
      frequencyColumn.HeaderCell.SortGlyphDirection = order;
    }
  }

  /// <summary>
  /// Added rows may break the order shown by the arrow, so it is cleared. Each row from e.RowIndex
  /// to e.RowIndex + e.RowCount - 1 then gets its colour from its data.
  /// </summary>
  private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
    SortGlyphNone();  
    for (Int32 rowIndex = e.RowIndex; rowIndex < e.RowIndex + e.RowCount; rowIndex++)
      UpdateRowStyle(rowIndex);
  }

  /// <summary>
  /// A disabled row wins: Enabled false or empty gives grey even when Selected is set. Enabled and
  /// Selected gives green, and anything else gives the normal style. Indexes outside the table
  /// rows, such as the new-entry row, are skipped.
  /// </summary>
  private void UpdateRowStyle(Int32 rowIndex) {
    if (rowIndex >= 0 && rowIndex < frequencyTable.Rows.Count) {
      DataGridViewCellStyle cellStyle;
      DataRow row = frequencyTable.Rows[rowIndex];
      if (!GetCheckBoxData(row, "Enabled"))
        cellStyle = cellStyleDisabled;
      else if (GetCheckBoxData(row, "Selected"))
        cellStyle = cellStyleSelected;
      else
        cellStyle = cellStyleNormal;

      dataGridView1.Rows[rowIndex].DefaultCellStyle = cellStyle;
    }
  }

  /// <summary>
  /// Recolours the row on any change. e.ColumnIndex is a grid index compared with a table index,
  /// which works because both share one column order. Only a change to Selected is copied into
  /// UserSelected.
  /// </summary>
  private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
    int rowIndex = e.RowIndex;
    if (rowIndex >= 0 && rowIndex < frequencyTable.Rows.Count) {
      UpdateRowStyle(rowIndex);
      Int32 SelectedColumnIndex = frequencyTable.Columns.IndexOf("Selected");
      if (e.ColumnIndex == SelectedColumnIndex) {
        frequencyTable.Rows[rowIndex]["UserSelected"] = frequencyTable.Rows[rowIndex][SelectedColumnIndex];
      }
    }
  }

  /// <summary>
  /// Commits the edit as soon as a cell turns dirty, so a check box or combo box change reaches the
  /// table and raises CellValueChanged at once rather than when the cell loses focus. It also marks
  /// the application's file as changed.
  /// </summary>
  private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
    if (dataGridView1.IsCurrentCellDirty) {
      dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
      AppScope.Instance().FileDirty = true;
    }
  }

  private void FrequencyForm_VisibleChanged(object sender, EventArgs e) {
    // the row style is generated upon row creation, but is not
    // updated when data is loaded from file.
    for (Int32 rowIndex = 0; rowIndex < frequencyTable.Rows.Count; rowIndex++) {
      UpdateRowStyle(rowIndex);
    }
  }

  /// <summary>
  /// Writes the output of GenerateCode to a file the user picks, offering *.c files first. The
  /// writer is closed afterwards, which flushes it.
  /// </summary>
  private void btnCode_Click(object sender, EventArgs e) {
    SaveFileDialog fd = new SaveFileDialog();
    fd.Filter = "C Files (*.c)|*.c|All Files (*.*)|*.*";
    if (fd.ShowDialog() == DialogResult.OK) {
      StreamWriter stream = new FileInfo(fd.FileName).CreateText();
      GenerateCode(stream);
      stream.Close();
    }
  }

  /// <summary>
  /// Localizes the form. Fixed texts come from AppScope by string number for scope.langId, and
  /// language column headers come from languageOptions by scope.langIndex. Layout is suspended
  /// around the changes and resumed at the end.
  /// </summary>
  public void SetMuiUI()
  {
    this.SuspendLayout();

    AppScope scope = AppScope.Instance();
    btnFileOpen.Text = scope.GetStringText(scope.langId, 1054/*"Open"*/);
    btnCode.Text = scope.GetStringText(scope.langId, 1084 /*"Code"*/);
    label2.Text = scope.GetStringText(scope.langId, 1085 /*"Move:"*/);
    label1.Text = scope.GetStringText(scope.langId, 1086 /*"View language:"*/);
    btnFileSave.Text = scope.GetStringText(scope.langId, 1087 /*"Save"*/);
    this.Text = scope.GetStringText(scope.langId, 1088 /*"Frequencies"*/);
 
	this.UserEnabled.HeaderText = scope.GetStringText(scope.langId, 1089 /*"On Menu"*/);
    this.UserSelected.HeaderText = scope.GetStringText(scope.langId, 1091 /*"On f-Key"*/);
    this.PassiveMode.HeaderText = scope.GetStringText(scope.langId, 1090 /*"Passive"*/);
    // add to passive mode menu
    this.PassiveMode.Items.AddRange(new Object[] { "", scope.GetStringText(scope.langId, 1201), 
    scope.GetStringText(scope.langId, 1202), scope.GetStringText(scope.langId, 1203) });

    this.Frequency.HeaderText = scope.GetStringText(scope.langId, 1200 /*"Frequency"*/);
    this.Enabled.HeaderText = scope.GetStringText(scope.langId, 1089 /*"On Menu"*/);
    this.Selected.HeaderText = scope.GetStringText(scope.langId, 1091 /*"On f-Key"*/);
    this.SD1.HeaderText = scope.GetStringText(scope.langId, 1092 /*"SD"*/);
    this.SD2.HeaderText = scope.GetStringText(scope.langId, 1093 /*"SD-H"*/);
    this.SignalSelect.HeaderText = scope.GetStringText(scope.langId, 1094 /*"SSel"*/);
    this.LoTrack.HeaderText = scope.GetStringText(scope.langId, 1095 /*"LO Track"*/);
    this.Bandwidth.HeaderText = scope.GetStringText(scope.langId, 1096 /*"Bandwidth"*/);
    // add to bandwidth menu
    Bandwidth.Items.AddRange(new Object[] { "", scope.GetStringText(scope.langId, 1097), 
    scope.GetStringText(scope.langId, 1098), scope.GetStringText(scope.langId, 1099) });


    // The first index picks the row for the UI language. The second is the column's place in the
    // language order, 0 for English through 25 for Latvian.
    English.HeaderText = languageOptions[scope.langIndex][0];
    English.Name = "English";

    // These names become the table column names and the XML field names, so changing one changes
    // the saved file layout.
    German.DataPropertyName = "DE";
    German.HeaderText = languageOptions[scope.langIndex][1];
    German.Name = "German";

    Dutch.DataPropertyName = "NL";
    Dutch.HeaderText = languageOptions[scope.langIndex][2];
    Dutch.Name = "Dutch";

    French.DataPropertyName = "FR";
    French.HeaderText = languageOptions[scope.langIndex][3];
    French.Name = "French";

    Polish.DataPropertyName = "PL";
    Polish.HeaderText = languageOptions[scope.langIndex][4];
    Polish.Name = "Polish";

    Italian.DataPropertyName = "IT";
    Italian.HeaderText = languageOptions[scope.langIndex][5];
    Italian.Name = "Italian";

    Spanish.DataPropertyName = "ES";
    Spanish.HeaderText = languageOptions[scope.langIndex][6];
    Spanish.Name = "Spanish";

    Swedish.DataPropertyName = "SV";
    Swedish.HeaderText = languageOptions[scope.langIndex][7];
    Swedish.Name = "Swedish";

    Lithuanian.DataPropertyName = "LT";
    Lithuanian.HeaderText = languageOptions[scope.langIndex][8];
    Lithuanian.Name = "Lithuanian";

    Russian.DataPropertyName = "RU";
    Russian.HeaderText = languageOptions[scope.langIndex][9];
    Russian.Name = "Russian";

    Romanian.DataPropertyName = "RO";
    Romanian.HeaderText = languageOptions[scope.langIndex][10];
    Romanian.Name = "Romanian";

    Slovenian.DataPropertyName = "SL";
    Slovenian.HeaderText = languageOptions[scope.langIndex][11];
    Slovenian.Name = "Slovenian";

    Serbian.DataPropertyName = "SR";
    Serbian.HeaderText = languageOptions[scope.langIndex][12];
    Serbian.Name = "Serbian";

    Croatian.DataPropertyName = "HR";
    Croatian.HeaderText = languageOptions[scope.langIndex][13];
    Croatian.Name = "Croatian";

    Czech.DataPropertyName = "CS";
    Czech.HeaderText = languageOptions[scope.langIndex][14];
    Czech.Name = "Czech";

    Hungarian.DataPropertyName = "HU";
    Hungarian.HeaderText = languageOptions[scope.langIndex][15];
    Hungarian.Name = "Hungarian";

    Chinese.DataPropertyName = "ZH";
    Chinese.HeaderText = languageOptions[scope.langIndex][16];
    Chinese.Name = "Chinese";

    Japanese.DataPropertyName = "JA";
    Japanese.HeaderText = languageOptions[scope.langIndex][17];
    Japanese.Name = "Japanese";

    Norwegian.DataPropertyName = "NO";
    Norwegian.HeaderText = languageOptions[scope.langIndex][18];
    Norwegian.Name = "Norwegian";

    Finnish.DataPropertyName = "FI";
    Finnish.HeaderText = languageOptions[scope.langIndex][19];
    Finnish.Name = "Finnish";

    Turkish.DataPropertyName = "TK";
    Turkish.HeaderText = languageOptions[scope.langIndex][20];
    Turkish.Name = "Turkish";

    Korean.DataPropertyName = "KR";
    Korean.HeaderText = languageOptions[scope.langIndex][21];
    Korean.Name = "Korean";

    Danish.DataPropertyName = "DA";
    Danish.HeaderText = languageOptions[scope.langIndex][22];
    Danish.Name = "Danish";

    Greek.DataPropertyName = "Gr";
    Greek.HeaderText = languageOptions[scope.langIndex][23];
    Greek.Name = "Greek";

    Portuguese.DataPropertyName = "Pt";
    Portuguese.HeaderText = languageOptions[scope.langIndex][24];
    Portuguese.Name = "Portuguese";

    Latvian.DataPropertyName = "La";
    Latvian.HeaderText = languageOptions[scope.langIndex][25];
    Latvian.Name = "Latvian";

    this.ResumeLayout(false);
    this.PerformLayout();
  }

    /// <summary>
    /// Disposes the designer components only when called with disposing true. base.Dispose runs in
    /// the finally block, so it still runs if disposing the container throws.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
        try
        {
            if (disposing)
            {
                DisposeComponents();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    private void DisposeComponents()
    {
        // components starts as null, so the container is disposed only if something has assigned
        // one.
        System.ComponentModel.Container container = components;
        if (container != null) 
        {
            container.Dispose();
        }
    }

    /// <summary>
    /// One inner array per UI language, selected by scope.langIndex in SetMuiUI. Within each array,
    /// position n is the header for language column n, in the order English through Latvian; the
    /// strings are used exactly as written.
    /// </summary>
    internal static string[][] languageOptions = new string[][]
        {
            new string[] 
            {
                "English",
                "German",
                "Dutch",
                "French",
                "Polish",
                "Italian",
                "Spanish",
                "Swedish",
                "Lithuanian",
                "Russian",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinese",
                "Japanese",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "English",
                "Deutsch",
                "Dutch",
                "Franz",
                "Polen",
                "Ital",
                "Spanien",
                "Swedish",
                "Lithuanian",
                "Russisch",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "China",
                "Japan",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Engels",
                "Duits",
                "Nederlands",
                "Frans",
                "Pools",
                "Italiaans",
                "Spaans",
                "Swedish",
                "Lithuanian",
                "Russisch",
                "Roemeens",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinees",
                "Japans",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Anglais",
                "Allemand",
                "Hollandais",
                "Français",
                "Polonais",
                "Italien",
                "Espagnol",
                "Swedish",
                "Lithuanian",
                "Russe",
                "Roumain",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinois",
                "Japonais",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "English",
                "niemiecki",
                "holenderski",
                "francuski",
                "polski",
                "włoski",
                "hiszpański",
                "Swedish",
                "Lithuanian",
                "rosyjski",
                "rumuński",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "chiński",
                "japoński",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Inglese",
                "Tedesco",
                "Olanda",
                "Francia",
                "Polonia",
                "Italia",
                "Spagna",
                "Swedish",
                "Lithuanian",
                "Russia",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Cinese",
                "Giappon",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Inglés",
                "Alemán",
                "Holandés",
                "Francés",
                "Polaco",
                "Italiano",
                "Español",
                "Swedish",
                "Lithuanian",
                "Ruso",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chino",
                "Japonés",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Engelska",
                "Tyska",
                "Holländska",
                "Franska",
                "Polska",
                "Italienska",
                "Spanska",
                "Svenska",
                "Lithuanian",
                "Ryska",
                "Rumänska",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Kinesiska",
                "Japanska",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Anglų",
                "Vokiečių",
                "Olandų",
                "Prancūzų",
                "Lenkų",
                "Italų",
                "Ispanų",
                "Swedish",
                "Lietuvių",
                "Rusų",
                "Lietuvių",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Kiniečių",
                "Japonų",
                "LNorwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Англ",
                "Немецк",
                "Голланд",
                "Франц",
                "Польск",
                "Итал",
                "Испан",
                "Swedish",
                "Lithuanian",
                "Русский",
                "Румынский",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Китайс",
                "Японск",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Engleză",
                "Germană",
                "Olandeză",
                "Franceză",
                "Poloneză",
                "Italiană",
                "Spaniolă",
                "Swedish",
                "Lithuanian",
                "Rusă",
                "Română",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chineză",
                "Japoneză",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "English",
                "NEM",
                "NL",
                "FRA",
                "POL",
                "ITA",
                "ESP",
                "Swedish",
                "Lithuanian",
                "RUS",
                "Romanian",
                "Slovenija",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "KIT",
                "JAP",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Engleski",
                "Nemački",
                "Danski",
                "Franc.",
                "Poljski",
                "Italij.",
                "Španski",
                "Swedish",
                "Lithuanian",
                "Ruski",
                "Romanian",
                "Slovenian",
                "Srpski",
                "Croatian",
                "Czech",
                "Hungarian",
                "Kineski",
                "Japan.",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "English",
                "Njemac.",
                "Danski",
                "Francu.",
                "Poljski",
                "Taljan.",
                "Spanj.",
                "Swedish",
                "Lithuanian",
                "Ruski",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Hrvatski",
                "Czech",
                "Hungarian",
                "Kineski",
                "Japan.",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Anglicky",
                "German",
                "Dutch",
                "French",
                "Polish",
                "Italian",
                "Spanish",
                "Swedish",
                "Lithuanian",
                "Russian",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Česky",
                "Hungarian",
                "Chinese",
                "Japanese",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Angol",
                "Német",
                "Holland",
                "Francia",
                "Lengyel",
                "Olasz",
                "Spanyol",
                "Svéd",
                "Litván",
                "Orosz",
                "Román",
                "Szlovén",
                "Szerb",
                "Horvát",
                "Cseh",
                "Magyar",
                "Kínai",
                "Japán",
                "Norwegian",
                "Finnish",
                "Magyar",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "英文",
                "德文",
                "荷兰文",
                "法文",
                "波兰文",
                "意大利文",
                "西班牙文",
                "瑞典语",
                "立陶宛语",
                "俄文",
                "罗马尼亚语",
                "斯洛维尼亚语",
                "塞尔维亚语",
                "克罗地亚语",
                "捷克语",
                "匈牙利语",
                "中文",
                "日文",
                "挪威语",
                "芬兰语",
                "土耳其语",
                "韩语",
                "丹麦语",
                "希腊语",
                "葡萄牙语",
                "Latvian"
            },
            new string[] 
            {
                "英語",
                "ドイツ語",
                "オランダ語",
                "フランス語",
                "ポーランド語",
                "イタリア語",
                "スペイン語",
                "Swedish",
                "Lithuanian",
                "ロシア語",
                "ルーマニア語",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "中国語",
                "日本語",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Engelsk",
                "Tysk",
                "Nederlandsk",
                "Fransk",
                "Polsk",
                "Italiensk",
                "Spansk",
                "Svensk",
                "Lithuanian",
                "Russisk",
                "Romansk",
                "Slovensk",
                "Serbisk",
                "Kroatisk",
                "Tjekkisk",
                "Ungarsk",
                "Kinesisk",
                "Japansk",
                "Norske",
                "Finnish",
                "Tyrkisk",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Englanti",
                "German",
                "Dutch",
                "French",
                "Polish",
                "Italian",
                "Spanish",
                "Swedish",
                "Lithuanian",
                "Russian",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinese",
                "Japanese",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "İngilizce",
                "German",
                "Dutch",
                "French",
                "Polish",
                "Italian",
                "Spanish",
                "Swedish",
                "Lithuanian",
                "Russian",
                "Romanian",
                "LSlovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinese",
                "Japanese",
                "Norwegian",
                "Finnish",
                "Turkce",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "영어",
                "German",
                "Dutch",
                "French",
                "Polish",
                "Italian",
                "Spanish",
                "Swedish",
                "Lithuanian",
                "Russian",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinese",
                "Japanese",
                "Norwegian",
                "Finnish",
                "Turkish",
                "한국어",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Engelsk",
                "Tysk",
                "Hollandsk",
                "Fransk",
                "Polsk",
                "Italiensk",
                "Spansk",
                "Svensk",
                "Litausk",
                "Russisk",
                "Romansk",
                "Slovensk",
                "Serbisk",
                "Kroatisk",
                "Tjekkisk",
                "Ungarsk",
                "Kinesisk",
                "Japansk",
                "Norsk",
                "Finsk",
                "Tyrkisk",
                "Koreansk",
                "Dansk",
                "Greek",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Αγγλικά",
                "Γερμανικά",
                "Ολλανδικά",
                "Γαλλικά",
                "Πολωνικά",
                "Ιταλικά",
                "Ισπανικά",
                "Σουηδικά",
                "Λιθουανικά",
                "Ρώσσικα",
                "Ρουμανικά",
                "Σλοβακικά",
                "Σερβικά",
                "Κροατικά",
                "Τσέχικα",
                "Ουγγρικά",
                "Κινέζικα",
                "Ιαπωνικά",
                "Νορβηγικά",
                "Φιλανδικά",
                "Τούρκικα",
                "Κορεάτικα",
                "Δανέζικα",
                "ΕΛΛΗΝΙΚΑ",
                "Portuguese",
                "Latvian"
            },
            new string[] 
            {
                "Inglês",
                "Alemão",
                "Holandês",
                "Francês",
                "Polaco",
                "Italiano",
                "Espanhol",
                "Sueco",
                "Lituano",
                "Russo",
                "Romeno",
                "Esloveno",
                "Sérvio",
                "Croata",
                "Checo",
                "Húngaro",
                "Chinês",
                "Japonês",
                "Norwegian",
                "Finnish",
                "Turco",
                "Korean",
                "Danish",
                "Greek",
                "Português",
                "Latvian"
            },
            new string[] 
            {
                "English",
                "German",
                "Dutch",
                "French",
                "Polish",
                "Italian",
                "Spanish",
                "Swedish",
                "Lithuanian",
                "Russian",
                "Romanian",
                "Slovenian",
                "Serbian",
                "Croatian",
                "Czech",
                "Hungarian",
                "Chinese",
                "Japanese",
                "Norwegian",
                "Finnish",
                "Turkish",
                "Korean",
                "Danish",
                "Greek",
                "Portuguese",
                "Latvian"
            }
        };
    }
}
