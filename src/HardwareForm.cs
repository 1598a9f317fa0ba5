/*
 * Shows a two-column grid of hardware settings whose row text comes from a static table chosen by
 * the application's current language, and moves those settings to and from an 8192-byte buffer.
 * The constructor builds the grid, applies the localized headers and title, allocates the buffer
 * and fills the rows. After that, PackData and UnpackData hand the buffer to the grid, while
 * PackSerialNumber and UnpackSerialNumber write and read a zero-terminated ASCII string at byte
 * offset 64 of the same buffer. An edit is committed as soon as its cell turns dirty, which marks
 * the application's file as changed, and a choice in the first row's Setup cell updates the
 * application's locator type. Disposal releases the component container before the base class.
 */
namespace vLocFormsCpp {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using BaseLib;
	/// <summary>
	/// Tab page for the hardware settings. The grid does the field-level packing, and this class
	/// allocates the buffer, supplies the localized row table and reacts to edits.
	/// </summary>
	public class HardwareForm : CfgTabBase {

		/// <summary>
		/// The steps run in a fixed order. InitializeComponent creates Item, Setup and the grid,
		/// and SetMuiUI and AddRows then use them, so moving either call above it would throw a
		/// NullReferenceException. If any step throws, the finally block disposes the half-built
		/// control before the exception leaves the constructor, because the caller never receives a
		/// reference it could dispose.
		/// </summary>
		public HardwareForm() 
		{
			// Set to true only as the last statement of the try block, so it is still false
			// whenever any earlier step threw.
			bool constructed = false;
			try
			{
				this.InitializeComponent();
				this.SetMuiUI();
				// 8192 bytes, all zero at first. The serial number sits at offset 64, so a serial
				// of up to 8127 characters plus its terminator fits. UnpackSerialNumber reads
				// maxLen + 1 bytes from that same offset.
				this.dataArray = new byte[8192];
				// Instance() is fetched once here and reused for the language lookup on the next
				// line.
				AppScope appScope = AppScope.Instance();
				// langIndex selects one of the 26 language sets in valueOptions, so it must lie in
				// 0..25, or the indexer throws IndexOutOfRangeException. The rows are added only
				// once. A later SetMuiUI call changes the headers and title but leaves this row
				// text in the language chosen here.
				this.dataGridView1.AddRows(HardwareForm.valueOptions[appScope.langIndex]);
				constructed = true;
			}
			finally
			{
				// Only the base class disposal runs on this path, and the original exception then
				// continues to the caller.
				if (!constructed)
				{
					base.Dispose(true);
				}
			}

		}

		/// <summary>
		/// Releases the container that InitializeComponent created and passed to the grid's
		/// constructor. The null check covers a form whose InitializeComponent never reached the
		/// assignment of components.
		/// </summary>
		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}

		
		/// <summary>
		/// Writes the grid's current selections into dataArray, and the byte layout is set by the
		/// grid's PackData. This method neither writes the serial number nor changes dataLoaded.
		/// Call PackSerialNumber separately when the serial must go into the buffer too.
		/// </summary>
		public override void PackData()
		{
			this.dataGridView1.PackData(this.dataArray);
		}

		
		/// <summary>
		/// Reverse of PackData: the grid reads its selections back from dataArray. dataLoaded is
		/// set only after that call returns, so if the grid's UnpackData throws, the flag keeps its
		/// earlier value.
		/// </summary>
		public override void UnpackData()
		{
			this.dataGridView1.UnpackData(this.dataArray);
			base.dataLoaded = true;
		}

		
		/// <summary>
		/// Writes serialNum as ASCII followed by one zero byte, starting at byte 64. Under
		/// Encoding.ASCII, characters outside ASCII become '?'. Example: "AB12" writes five bytes,
		/// 'A', 'B', '1', '2' and 0, at offsets 64 to 68. A null serialNum concatenates to just the
		/// terminator, so a single zero byte is written. Bytes after the terminator keep their old
		/// contents, and the reader stops at the zero.
		/// </summary>
		public void PackSerialNumber(string serialNum)
		{
			// Appending '\0' before encoding produces the terminator that UnpackSerialNumber
			// searches for. An empty serial produces only that byte, which reads back as an empty
			// string.
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(serialNum + '\0');
			// Array.Copy throws ArgumentException when 64 + bytes.Length exceeds the 8192-byte
			// buffer, that is, for a serial longer than 8127 characters, and in that case nothing
			// is written.
			Array.Copy(bytes, 0, this.dataArray, 64, bytes.Length);
		}

		
		/// <summary>
		/// Reads back the string PackSerialNumber wrote. maxLen is the longest serial the caller
		/// expects, and one extra byte is read so that a serial of exactly maxLen characters still
		/// has its terminator within range.
		/// </summary>
		public string UnpackSerialNumber(int maxLen)
		{
			// Bytes above 127 decode to '?'. GetString throws ArgumentOutOfRangeException when
			// maxLen + 1 is negative or when 65 + maxLen exceeds 8192, so maxLen must lie in
			// -1..8127. With maxLen -1, zero bytes are read and the result is empty. Example:
			// maxLen 16 reads offsets 64 to 80.
			string stored = System.Text.Encoding.ASCII.GetString(this.dataArray, 64, maxLen + 1);
			int length;
			// The string is cut at the first zero only when that zero is past index 0. If the
			// first byte is zero, or no zero appears in the bytes read, length stays 0 and the result
			// is an empty string. So a serial that fills all maxLen + 1 bytes with no terminator
			// reads back as empty, not truncated.
			if (stored.IndexOf('\0') > 0)
			{
				length = stored.IndexOf('\0');
			}
			else
			{
				length = 0;
			}
			// Remove(length) drops the terminator and everything after it. For example, "AB12\0xyz"
			// becomes "AB12".
			return stored.Remove(length);
		}

		
		/// <summary>
		/// Builds the controls and wires the two grid events. BeginInit/EndInit and
		/// SuspendLayout/ResumeLayout bracket the setup so the grid and form apply the property
		/// changes as one batch. The columns are added as Item and then Setup, which makes Setup
		/// column index 1, the index the value-changed handler tests. Item is read-only and not
		/// sortable, so the user edits only Setup, and header clicks cannot move rows away from the
		/// row-0 position the handler relies on. Disallowing added rows keeps the grid from showing
		/// an extra empty row.
		/// </summary>
		private void InitializeComponent()
		{
			Container container = new Container();
			this.components = container;
			this.dataGridView1 = new AttributeValueDGV(container);
			this.Item = new DataGridViewTextBoxColumn();
			this.Setup = new DataGridViewComboBoxColumn();
			((ISupportInitialize)this.dataGridView1).BeginInit();
			this.SuspendLayout();
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Item, this.Setup });
			this.dataGridView1.Dock = DockStyle.Fill;
			this.dataGridView1.Location = new Point(0, 0);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowTemplate.Height = 24;
			this.dataGridView1.Size = new Size(430, 300);
			this.dataGridView1.TabIndex = 1;
			this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
			this.dataGridView1.CurrentCellDirtyStateChanged += new EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
			this.Item.HeaderText = "Item";
			this.Item.Name = "Item";
			this.Item.ReadOnly = true;
			this.Item.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.Item.Width = 180;
			this.Setup.HeaderText = "Setup";
			this.Setup.Name = "Setup";
			this.Setup.Width = 180;
			this.AutoScaleMode = AutoScaleMode.None;
			this.ClientSize = new Size(430, 300);
			base.Controls.Add(this.dataGridView1);
			base.Name = "HardwareForm";
			this.Text = "HardwareForm";
			((ISupportInitialize)this.dataGridView1).EndInit();
			this.ResumeLayout(false);
		}

		
		/// <summary>
		/// A combo-box cell normally commits its new value only when the user leaves the cell.
		/// Committing as soon as the cell turns dirty makes CellValueChanged fire at once for each
		/// choice.
		/// </summary>
		private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// After the commit clears the dirty state, this event can arrive again with
			// IsCurrentCellDirty false, and this check makes that pass do nothing.
			if (this.dataGridView1.IsCurrentCellDirty)
			{
				// The Commit context pushes the edited value into the cell, which raises
				// CellValueChanged during this call.
				this.dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
				// Set for an edit in any row, not only row 0, so every Setup change counts as an
				// unsaved change.
				AppScope.Instance().FileDirty = true;
			}
		}

		
		/// <summary>
		/// Reacts only to the Setup cell of the first grid row. Edits in any other cell leave the
		/// locator type alone.
		/// </summary>
		private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex == 0 && e.ColumnIndex == 1)
			{
				// The grid's GetComboBoxIndex gives the selected position in that row's combo box,
				// and its exact range comes from the grid.
				int comboBoxIndex = this.dataGridView1.GetComboBoxIndex(e.RowIndex);
				// Positions 0 and below are ignored, which leaves CfgLocator unchanged.
				if (comboBoxIndex > 0)
				{
					// A position above 0 maps to the LocatorType value position + 2, so position 1
					// gives 3 and position 3 gives 5. The cast does not check that the result
					// names a defined LocatorType member.
					AppScope.Instance().CfgLocator.Value = (LocatorType)(comboBoxIndex + 2);
				}
			}
		}

		
		/// <summary>
		/// Sets the two column headers and the form title from the application's string table,
		/// using langId with the ids 1121, 1122 and 1123. It reads Item and Setup, so it must not
		/// run before InitializeComponent. Grid rows are left untouched, because their text comes
		/// from valueOptions through langIndex when the constructor adds them.
		/// </summary>
		public void SetMuiUI()
		{
			// Layout is suspended while the three texts change.
			this.SuspendLayout();
			this.Item.HeaderText = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1121);
			this.Setup.HeaderText = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1122);
			this.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1123);
			this.ResumeLayout(false);
			// ResumeLayout(false) does not lay out on its own, so PerformLayout redoes the layout
			// once after all three texts are set.
			this.PerformLayout();
		}

		
		/// <summary>
		/// With disposing true, the component container is released first and base.Dispose(true)
		/// runs in the finally block, so the base class is disposed even if releasing the container
		/// throws. With disposing false, as from a finalizer, the container is skipped and only
		/// base.Dispose(false) runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Runs once, before the first HardwareForm is created or valueOptions is first used, and
		/// fills valueOptions for every instance.
		/// </summary>
		static HardwareForm()
		{
			// Indexed as valueOptions[language][row][entry]: 26 language sets, each with eleven
			// rows. Within a set the rows keep one order, and each row holds the same number of
			// strings in every language, so the grid gets the same shape for any langIndex and
			// only the text differs. Row 0 holds nine strings, and the row after it holds a label
			// and one empty string. Several sets repeat the first set's English text in full or in
			// part.
			HardwareForm.valueOptions = new string[][][]
			{
				new string[][]
				{
					new string[]
					{
						"Base Product",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserved",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenna Configuration",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Antenna Gain",
						"Fixed",
						"Switched"
					},
					new string[]
					{
						"Speaker Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Headphone Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Battery Configuration",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internal GPS",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Camera",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Analog Accessory",
						"Not Wired",
						"Wired"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Grundgerät",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserviert",
						""
					},
					new string[]
					{
						"Hauptplatine",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antennenkonfiguration",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Antennenverstärkung",
						"Fest",
						"Gedreht"
					},
					new string[]
					{
						"Lautsprecherkonfiguration",
						"Keine",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Kopfhörerkonfiguration",
						"Kein",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Batteriekonfiguration",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internes GPS",
						"Kein",
						"Eingebaut"
					},
					new string[]
					{
						"Kamera",
						"Kein",
						"Eingebaut"
					},
					new string[]
					{
						"Analogerweiterung",
						"Nicht verbunden",
						"Verbunden"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Base produce",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Gereserveerd",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenne configuratie",
						"Standaard",
						"Series 1"
					},
					new string[]
					{
						"Antenne instelling",
						"Fixed",
						"Geschakeld"
					},
					new string[]
					{
						"Luidspeaker configuratie ",
						"Geen",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Hoofdtelefoon configuratie ",
						"Geen",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Batterij configuratie ",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internal GPS",
						"Geen",
						"Aangesloten"
					},
					new string[]
					{
						"Camera",
						"Geen",
						"Aangesloten"
					},
					new string[]
					{
						"Analoog Accessoire",
						"Niet verbonden",
						"Verbonden"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Produit base",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Réservé",
						""
					},
					new string[]
					{
						"Processeur PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Configutayion antenne",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Gain antenne",
						"Fixé",
						"Commuté"
					},
					new string[]
					{
						"Configutaion haut parleur",
						"Aucun",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Configuration casque",
						"Aucun",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Configuration batterie",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"GPS Interne",
						"Aucun",
						"Installé"
					},
					new string[]
					{
						"Caméra",
						"Aucun",
						"Installé"
					},
					new string[]
					{
						"Accessoire analogique",
						"Pas câblé",
						"Câblé"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Podstawow. Produkt",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Zarezerwowany",
						""
					},
					new string[]
					{
						"Procesor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Konfiguracja anteny",
						"Standard",
						"Seria 1"
					},
					new string[]
					{
						"Wzmocnienie anteny",
						"Stały",
						"Włączon."
					},
					new string[]
					{
						"Konfiguracja głośnika",
						"Brak",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Konfiguracja słuchawek",
						"Brak",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Konfiguracja baterii",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Wewn. GPS",
						"Brak",
						"Dostosowany"
					},
					new string[]
					{
						"Kamera ",
						"Brak",
						"Dostosowany"
					},
					new string[]
					{
						"Akcesoria analogowe",
						"Nie podłączony",
						"Podłączony"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Apparecchio base",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Riservato",
						""
					},
					new string[]
					{
						"Scheda principale",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Configura antenne",
						"Standard",
						"Serie 1"
					},
					new string[]
					{
						"Guadagno antenne",
						"Fisso",
						"Ruotato"
					},
					new string[]
					{
						"Configura altoparlante",
						"Nessuno",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Configura cuffia",
						"Nessuno",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Configura batteria",
						"NiMH/Alcaline",
						"Li-Ion/Alcaline"
					},
					new string[]
					{
						"GPS interno",
						"Nessuno",
						"Integrato"
					},
					new string[]
					{
						"Telecamera",
						"Nessuno",
						"Integrato"
					},
					new string[]
					{
						"Accessorio analogico",
						"Non collegato",
						"Collegato"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Producir base",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reservado",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Configuración de antena",
						"Estándar",
						"Serie 1"
					},
					new string[]
					{
						"Ganancia de antena",
						"Fijo",
						"Cambiado"
					},
					new string[]
					{
						"Configuración del altoparlante",
						"Ninguno",
						"Mono",
						"Estéreo"
					},
					new string[]
					{
						"Configuración de los auriculares",
						"Ninguno",
						"Mono",
						"Estéreo"
					},
					new string[]
					{
						"Configuración de la batería",
						"NiMH / alcalina",
						"Li-Ion / alcalina"
					},
					new string[]
					{
						"GPS interno",
						"Ninguno",
						"Montado"
					},
					new string[]
					{
						"Cámara",
						"Ninguno",
						"Montado"
					},
					new string[]
					{
						"Analog Accessory",
						"Sin cable",
						"Con cable"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Grund förfarande",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserverad",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenn konfiguration",
						"Standard",
						"Serie 1"
					},
					new string[]
					{
						"Antenn förstärkning",
						"Fixerad",
						"Bytta"
					},
					new string[]
					{
						"Högtalar konfiguration",
						"Inga",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Hörlurs konfiguration",
						"Inga",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Batteri konfiguration",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internal GPS",
						"Inga",
						"Installerat"
					},
					new string[]
					{
						"Kamera",
						"Inga",
						"Installerat"
					},
					new string[]
					{
						"Analoga tillbehör",
						"ej dragna",
						"dragna"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Bazinė produkcija",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Rezervuota",
						""
					},
					new string[]
					{
						"Procesorius PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenos konfigūracija",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Antenos stiprinimas",
						"Fiksuota",
						"Įjungta"
					},
					new string[]
					{
						"Garsiak. konfigūracija",
						"Ne",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Ausinių konfigūracija",
						"Ne",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Baterijų konfigūracija",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Vidinis GPS",
						"Ne",
						"Įrengtas"
					},
					new string[]
					{
						"Kamera",
						"Ne",
						"Įrengtas"
					},
					new string[]
					{
						"Analoginiai priedai",
						"Nesujungtas",
						"Sujungtas"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Основное изделие",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Зарезервированный",
						""
					},
					new string[]
					{
						"Плата процессора",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Конфигурация антенны",
						"Стандарт",
						"Серия 1"
					},
					new string[]
					{
						"Усиление антенны",
						"Фиксированный",
						"Переключаемый"
					},
					new string[]
					{
						"Конфигурация громкоговорителя",
						"Ни один",
						"Моно",
						"Стерео"
					},
					new string[]
					{
						"Конфигурация наушников",
						"Ни один",
						"Моно",
						"Стерео"
					},
					new string[]
					{
						"Конфигурация батарей",
						"NiMH/Щелочные",
						"Li-Ion/Щелочные"
					},
					new string[]
					{
						"Внутренний GPS",
						"Ни один",
						"Встроенный"
					},
					new string[]
					{
						"Камера",
						"Ни один",
						"Встроенный"
					},
					new string[]
					{
						"Аналоговые принадлежности",
						"Не подключен",
						"Подключен"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Produs de bază",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Rezervat",
						""
					},
					new string[]
					{
						"PCB procesor",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Configuraţie antenă",
						"Standard",
						"Seria 1"
					},
					new string[]
					{
						"Amplificare antenă",
						"Fix",
						"Comutat"
					},
					new string[]
					{
						"Configuraţie difuzor",
						"Nimic",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Configuraţie cască",
						"Nimic",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Configuraţie baterie",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"GPS intern",
						"Nimic",
						"Instalat"
					},
					new string[]
					{
						"Camera",
						"Nimic",
						"Instalat"
					},
					new string[]
					{
						"Accesoriu analog",
						"Necablat",
						"Cablat"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Osnovno",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Rezervirano",
						""
					},
					new string[]
					{
						"PCB procesor ",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Nastavitve antene",
						"Standard",
						"Serija 1"
					},
					new string[]
					{
						"Občutljivost antene",
						"Določeno",
						"Vključen"
					},
					new string[]
					{
						"Nastavitve zvočnika",
						"Brez",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Nastavitve slušalk",
						"Brez",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Nastavitve baterije",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Interni GPS",
						"Brez",
						"Nameščen"
					},
					new string[]
					{
						"Kamera",
						"Brez",
						"Nameščen"
					},
					new string[]
					{
						"Analogni dodatki",
						"Neožičen",
						"Ožičen"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Osnova proizvodnje",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserva",
						""
					},
					new string[]
					{
						"Procesorska PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Podešavanje antene",
						"Standardno",
						"Serija 1"
					},
					new string[]
					{
						"Pojačanje antene",
						"Fiksno",
						"Uključeno"
					},
					new string[]
					{
						"Podešavanje zvučnika",
						"Ne",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Podešavanje slušalica",
						"Ne",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Podešavanje baterija",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Interni GPS",
						"Ne",
						"Opremljen"
					},
					new string[]
					{
						"Kamera",
						"Ne",
						"Opremljen"
					},
					new string[]
					{
						"Analogni pribor",
						"Neožičen",
						"Ožičen"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Bazna proizvodnja",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Rezerva",
						""
					},
					new string[]
					{
						"Procesorska PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Podešavanje antene",
						"Standardno",
						"Serija 1"
					},
					new string[]
					{
						"Pojačanje antene",
						"Fiksno",
						"Uključeno"
					},
					new string[]
					{
						"Podešavanje zvučnika",
						"Ne",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Podešavanje slušalica",
						"Ne",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Podešavanje baterija",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Interni GPS",
						"Ne",
						"Opremljen"
					},
					new string[]
					{
						"Kamera",
						"Ne",
						"Opremljen"
					},
					new string[]
					{
						"Analogni pribor",
						"Neožičen",
						"Ožičen"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Vyrobeno",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Uzavřeno",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Nastavení antény",
						"Standard",
						"Serie 1"
					},
					new string[]
					{
						"Zisk antény",
						"Opraveno",
						"Zapnuto"
					},
					new string[]
					{
						"Nastavení reprodoktoru",
						"Vypnuto",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Nastavení sluchátek",
						"Vypnuto",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Nastavení baterie",
						"NiMH/Alkalické",
						"Li-Ion/Alkalické"
					},
					new string[]
					{
						"Interní GPS",
						"Vypnuto",
						"Seřízeno"
					},
					new string[]
					{
						"Kamera",
						"Vypnuto",
						"Seřízeno"
					},
					new string[]
					{
						"Analogové příslušenství",
						"Nespojeno",
						"Spojeno"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Alapváltozat",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Foglalt",
						""
					},
					new string[]
					{
						"PCB processzor",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenna-konfiguráció",
						"Standard",
						"1-es sorozat"
					},
					new string[]
					{
						"Antenna-erősítés",
						"Fix",
						"Bekapcsolt"
					},
					new string[]
					{
						"Hangszóró-konfiguráció",
						"Nincs",
						"Monó",
						"Sztereó"
					},
					new string[]
					{
						"Fejhallgató-konfiguráció",
						"Nincs",
						"Monó",
						"Sztereó"
					},
					new string[]
					{
						"Elem-konfiguráció",
						"NiMH/alkáli",
						"Li-ion/alkáli"
					},
					new string[]
					{
						"Belső GPS",
						"Nincs",
						"Illesztett"
					},
					new string[]
					{
						"Kamera",
						"Nincs",
						"Illesztett"
					},
					new string[]
					{
						"Analóg-tartozék",
						"Nem csatlakoztatott",
						"Csatlakoztatott"
					}
				},
				new string[][]
				{
					new string[]
					{
						"基础产品",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"保留",
						""
					},
					new string[]
					{
						"处理器PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"天线配置",
						"标准",
						"系列1"
					},
					new string[]
					{
						"天线增益",
						"固定的",
						"可切换的"
					},
					new string[]
					{
						"扬声器配置",
						"无",
						"单声道",
						"立体声"
					},
					new string[]
					{
						"耳机配置",
						"无",
						"单声道",
						"立体声"
					},
					new string[]
					{
						"电池配置",
						"镍氢/碱性电池",
						"锂/碱性电池"
					},
					new string[]
					{
						"内置GPS",
						"无",
						"已安装"
					},
					new string[]
					{
						"摄像头",
						"无",
						"已安装"
					},
					new string[]
					{
						"模拟附件",
						"未接线",
						"已接线"
					}
				},
				new string[][]
				{
					new string[]
					{
						"基本製造",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"保存",
						""
					},
					new string[]
					{
						"プロセッサー基板",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"アンテナ設定",
						"標準",
						"シリーズ1"
					},
					new string[]
					{
						"アンテナゲイン",
						"修正済み",
						"スイッチ入"
					},
					new string[]
					{
						"スピーカー設定",
						"なし",
						"モノラル",
						"ステレオ"
					},
					new string[]
					{
						"ヘッドホン設定",
						"なし",
						"モノラル",
						"ステレオ"
					},
					new string[]
					{
						"電池設定",
						"ニッケル水素/アルカリ",
						"リチウムイオン/アルカリ"
					},
					new string[]
					{
						"内部ＧＰＳ",
						"なし",
						"装備"
					},
					new string[]
					{
						"カメラ",
						"なし",
						"装備"
					},
					new string[]
					{
						"アナログアクセサリー",
						"非接続",
						"接続"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Basis prosedyre",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reservert",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antennekonfigurasjon",
						"Standard",
						"Serie 1"
					},
					new string[]
					{
						"Antenneforsterkning",
						"Fiksert",
						"Bytte"
					},
					new string[]
					{
						"Høytalerkonfigurasjon",
						"Ingen",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Hodetelefonkonfigurasjon",
						"Ingen",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Batterikonfigurasjon",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Intern GPS",
						"Ingen",
						"Installert"
					},
					new string[]
					{
						"Kamera",
						"Ingen",
						"Installert"
					},
					new string[]
					{
						"Analogt tilbehør",
						"Ikke kablet",
						"Kablet"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Perusmenetelmä",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Varattu",
						""
					},
					new string[]
					{
						"Prosessoripiirilevy",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenniasetus",
						"Vakio",
						"Sarja 1"
					},
					new string[]
					{
						"Antennivahvistus",
						"Kiinteä",
						"Kytketty"
					},
					new string[]
					{
						"Kaiuttimen asetukset",
						"Ei lainkaan",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Kuulokkeiden asetukset",
						"Ei lainkaan",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Paristoasetukset",
						"NiMH/Alkaali",
						"Li-Ion/Alkaali"
					},
					new string[]
					{
						"Sisäinen GPS",
						"Ei lainkaan",
						"Sovitettu"
					},
					new string[]
					{
						"Kamera",
						"Ei lainkaan",
						"Sovitettu"
					},
					new string[]
					{
						"Analogiset lisävarusteet",
						"Ei kytketty",
						"Kytketty"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Temel cihaz",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Rezerve",
						""
					},
					new string[]
					{
						"İşlemci PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Anten konfigürasyonu",
						"Standart",
						"Seri 1"
					},
					new string[]
					{
						"Anten kazancı",
						"Tamamlandı",
						"Açıldı"
					},
					new string[]
					{
						"Hoparlör konfigürasyonu",
						"Hiçbiri",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Kulaklık konfigürasyonu",
						"Hiçbiri",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Batarya konfigürasyonu",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Dahili GPS",
						"Hiçbiri",
						"Uygun"
					},
					new string[]
					{
						"Kamera",
						"Hiçbiri",
						"Uygun"
					},
					new string[]
					{
						"Analog aksesuarlar",
						"Kablosuz",
						"Kablolu"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Base Product",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserved",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenna Configuration",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Antenna Gain",
						"Fixed",
						"Switched"
					},
					new string[]
					{
						"Speaker Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Headphone Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Battery Configuration",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internal GPS",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Camera",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Analog Accessory",
						"Not Wired",
						"Wired"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Base Produce",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserveret",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenne indstilling",
						"Standard",
						"Serie 1"
					},
					new string[]
					{
						"Antenneforstærkning",
						"Fast",
						"Skiftet"
					},
					new string[]
					{
						"Højtaler indstilling",
						"Ingen",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Hovedtelefon indstilling",
						"Ingen",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Batteri indstilling",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Intern GPS",
						"Ingen",
						"Tilpasset"
					},
					new string[]
					{
						"Kamera",
						"Ingen",
						"Tilpasset"
					},
					new string[]
					{
						"Analogt tilbehør",
						"Ikke tilsluttet",
						"Tilsluttet"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Παραγωγή βάσης",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Δεσμευμένο",
						""
					},
					new string[]
					{
						"Επεξεργαστής PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Διαμόρφωση κεραίας",
						"Βασικός",
						"Σειρά 1"
					},
					new string[]
					{
						"Ισχύς κεραίας",
						"Σταθερός",
						"Διακοπτόμενος"
					},
					new string[]
					{
						"Διαμόρφωση ηχείου",
						"Κανένα",
						"Μονοφωνικό",
						"Στερεοφωνικό"
					},
					new string[]
					{
						"Διαμόρφωση ακουστικών",
						"Κανένα",
						"Μονοφωνικό",
						"Στερεοφωνικό"
					},
					new string[]
					{
						"Διαμόρφωση μπαταρίας",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Εσωτερικό GPS",
						"Κανένα",
						"Συνδεμένο"
					},
					new string[]
					{
						"Κάμερα",
						"Κανένα",
						"Συνδεμένο"
					},
					new string[]
					{
						"Αναλογικό παρελκόμενο",
						"Αποσυνδεμένο",
						"Καλωδιωμένο"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Base Product",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserved",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenna Configuration",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Antenna Gain",
						"Fixed",
						"Switched"
					},
					new string[]
					{
						"Speaker Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Headphone Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Battery Configuration",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internal GPS",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Câmara",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Analog Accessory",
						"Not Wired",
						"Wired"
					}
				},
				new string[][]
				{
					new string[]
					{
						"Base Product",
						"vLocPro2",
						"vLoc-DM2",
						"vLoc-ML2",
						"vLoc-9800",
						"vLoc-3H",
						"vLoc-VB",
						"vLoc-5000",
						"vLoc-UTTO"
					},
					new string[]
					{
						"Reserved",
						""
					},
					new string[]
					{
						"Processor PCB",
						"Rev 3",
						"Rev 4",
						"Rev 5"
					},
					new string[]
					{
						"Antenna Configuration",
						"Standard",
						"Series 1"
					},
					new string[]
					{
						"Antenna Gain",
						"Fixed",
						"Switched"
					},
					new string[]
					{
						"Speaker Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Headphone Configuration",
						"None",
						"Mono",
						"Stereo"
					},
					new string[]
					{
						"Battery Configuration",
						"NiMH/Alkaline",
						"Li-Ion/Alkaline"
					},
					new string[]
					{
						"Internal GPS",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Camera",
						"None",
						"Fitted"
					},
					new string[]
					{
						"Analog Accessory",
						"Not Wired",
						"Wired"
					}
				}
			};
		}
		/// <summary>
		/// Read-only text column at grid column index 0. SetMuiUI sets its header.
		/// </summary>
		private DataGridViewTextBoxColumn Item;
		/// <summary>
		/// Editable combo-box column at grid column index 1. A change in its row-0 cell updates
		/// CfgLocator.
		/// </summary>
		private DataGridViewComboBoxColumn Setup;
		/// <summary>
		/// Grid that receives its rows from valueOptions and packs and unpacks dataArray. It is
		/// created with the components container.
		/// </summary>
		private AttributeValueDGV dataGridView1;
		/// <summary>
		/// Localized row table shared by all instances. The static constructor fills it, and the
		/// instance constructor indexes it by langIndex.
		/// </summary>
		private static string[][][] valueOptions;
		/// <summary>
		/// Container created in InitializeComponent and released by DisposeComponents. It is null
		/// until InitializeComponent assigns it.
		/// </summary>
		private IContainer components;
	}
}
