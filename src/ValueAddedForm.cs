/*
 * A configuration tab that shows a two-column grid of items and settings and moves their values to
 * and from a byte buffer. The constructor builds the controls, sets localized header and title
 * text, allocates an 8192-byte buffer and adds grid rows from the language block of the option
 * table that matches the app's current language index. PackData writes the grid values into that
 * buffer, and UnpackData reads them back and marks the tab as loaded. The buffer and the loaded
 * flag are inherited from the base class. Every cell edit is committed at once and marks the open
 * file as changed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vLocFormsCpp
{
    public class ValueAddedForm : BaseLib.CfgTabBase
    {
        /// <summary>
        /// Row labels per language, indexed first by the language index and then by row. Every
        /// block has the same five rows in the same order, and they are added to the grid in array
        /// order, so a row's position stays the same whatever the language. Only the first row
        /// carries three strings after its label; what AddRows does with them is up to the grid
        /// class. There are 26 blocks. A language index outside 0 to 25 makes the constructor throw
        /// IndexOutOfRangeException.
        /// </summary>
        private static string[][][] valueOptions = new string[][][]
        {
            new string[][]
            {
                new string[] { "Product Variant", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker Read" }
            },
            new string[][]
            {
                new string[] { "Produktvariante", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction (SD)" },
                new string[] { "Signal Select (SiS)" },
                new string[] { "Logdaten" },
                new string[] { "Markerdaten lesen" }
            },
            new string[][]
            {
                new string[] { "Produkt Variant", "Standaard", "China", "Old Bluetooth" },
                new string[] { "Signaal Richting" },
                new string[] { "Signaal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker uitlezing " }
            },
            new string[][]
            {
                new string[] { "Variante produit", "Standard", "Chine", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Lecture donnée Marqueur" }
            },
            new string[][]
            {
                new string[] { "Wariant produktu", "Standard", "Chiny", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Rejestracja danych" },
                new string[] { "Dane markera odczytane" }
            },
            new string[][]
            {
                new string[] { "Variante di prodotto", "Standard", "Cina", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Leggi dati Marker" }
            },
            new string[][]
            {
                new string[] { "Variante producto", "Standard", "China", "Old Bluetooth" },
                new string[] { "Dirección de la señal" },
                new string[] { "Seleccionar señal" },
                new string[] { "Registro de datos" },
                new string[] { "Leer datos en marcador" }
            },
            new string[][]
            {
                new string[] { "Produkt variant", "Standard", "Kina", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker avläst" }
            },
            new string[][]
            {
                new string[] { "Gaminio varijantas", "Standard", "Kinija", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker Read" }
            },
            new string[][]
            {
                new string[] { "Продукт Variant", "Стандарт", "Китай", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Регистрация данных" },
                new string[] { "Считывание данных маркера" }
            },
            new string[][]
            {
                new string[] { "Variantă produs", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Citire marker date" }
            },
            new string[][]
            {
                new string[] { "Verzija proizvoda", "Standard", "PRC", "Old Bluetooth" },
                new string[] { "Direcţia semnalului" },
                new string[] { "Signal Select" },
                new string[] { "Zapis podatkov" },
                new string[] { "Branje markerjev" }
            },
            new string[][]
            {
                new string[] { "Verzija proizvoda", "Standardno", "Kina", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Skladištenje podataka" },
                new string[] { "Čitanje podataka markera" }
            },
            new string[][]
            {
                new string[] { "Verzija proizvoda", "Standardno", "Kina", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Spremanje podataka" },
                new string[] { "Čitanje podataka markera" }
            },
            new string[][]
            {
                new string[] { "Výrovní varianta", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Nahrání dat" },
                new string[] { "Čtení dat z markeru" }
            },
            new string[][]
            {
                new string[] { "Variant termék", "Standard", "Kína", "Old Bluetooth" },
                new string[] { "Signal Direction (SD)" },
                new string[] { "Signal Select (SiS)" },
                new string[] { "Adattárolás" },
                new string[] { "Markeradat kiolvasása" }
            },
            new string[][]
            {
                new string[] { "产品类别", "标准", "中国", "Old Bluetooth" },
                new string[] { "信号方向" },
                new string[] { "信号选择" },
                new string[] { "数据资料记录" },
                new string[] { "数据标记读取" }
            },
            new string[][]
            {
                new string[] { "商品バリエーション", "標準", "中国", "Old Bluetooth" },
                new string[] { "シグナル方向" },
                new string[] { "シグナルセレクト" },
                new string[] { "データログ" },
                new string[] { "マーカー読取値" }
            },
            new string[][]
            {
                new string[] { "Produktvariant", "Standard", "Kina", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Datamarkør avlest" }
            },
            new string[][]
            {
                new string[] { "Tuoteversio", "Vakio", "Kiina", "Old Bluetooth" },
                new string[] { "Signaalin suunta" },
                new string[] { "Signaalin valinta" },
                new string[] { "Datalokin tallennus" },
                new string[] { "Datamarkkeri luettu" }
            },
            new string[][]
            {
                new string[] { "Ürün varyantı", "Standard", "PRC", "Old Bluetooth" },
                new string[] { "Sinyal yönü" },
                new string[] { "Sinyal seçimi" ,},
                new string[] { "Data kaydetme" },
                new string[] { "Belirteç verilerini oku" }
            },
            new string[][]
            {
                new string[] { "Product Variant", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker Read" }
            },
            new string[][]
            {
                new string[] { "Produktvariant", "Standard", "Kina", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Datalogning" },
                new string[] { "Læs markeret data" }
            },
            new string[][]
            {
                new string[] { "Παραλλαγή προιόντος", "Βασικός", "Κίνα", "Old Bluetooth" },
                new string[] { "Διευθυνση σήματος" },
                new string[] { "Επιλογή σήματος" },
                new string[] { "Καταγραφή δεδομένων" },
                new string[] { "Ανάγνωση δείκτη δεδομένων" }
            },
            new string[][]
            {
                new string[] { "Product Variant", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker Read" }
            },
            new string[][]
            {
                new string[] { "Product Variant", "Standard", "China", "Old Bluetooth" },
                new string[] { "Signal Direction" },
                new string[] { "Signal Select" },
                new string[] { "Data Logging" },
                new string[] { "Data Marker Read" }
            }
        };

        /// <summary>
        /// Created with the components container, so it is disposed together with that container in
        /// Dispose.
        /// </summary>
        private BaseLib.AttributeValueDGV dataGridView1;
        private DataGridViewTextBoxColumn Item;
        private DataGridViewTextBoxColumn Setting;
        private IContainer components;

        /// <summary>
        /// The order of steps matters. InitializeComponent must run first because SetMuiUI writes
        /// to the Item and Setting columns, which are null until then. The buffer is allocated
        /// before the rows are added, so PackData and UnpackData always have a buffer to work on
        /// once construction finishes.
        /// </summary>
        public ValueAddedForm()
        {
            InitializeComponent();
            SetMuiUI();
            // A fixed 8192-byte buffer. Its size is not checked here against what the grid reads
            // or writes.
            dataArray = new byte[8192];

            AppScope appScope = AppScope.Instance();
            // The table block is picked with langIndex, while SetMuiUI looks up header text with
            // langId. The grid rows and the headers therefore follow two separate language values
            // on AppScope.
            dataGridView1.AddRows(valueOptions[appScope.langIndex]);
        }

        /// <summary>
        /// Releases the designer container, and with it the grid, only when called from Dispose and
        /// not from a finalizer, then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes the whole buffer to the grid, which writes the current cell values into it.
        /// Nothing is copied or resized here.
        /// </summary>
        public override void PackData()
        {
            dataGridView1.PackData(dataArray);
        }

        /// <summary>
        /// dataLoaded is set only after the grid's unpack returns. If UnpackData throws, the flag
        /// keeps its earlier value.
        /// </summary>
        public override void UnpackData()
        {
            dataGridView1.UnpackData(dataArray);
            dataLoaded = true;
        }

        /// <summary>
        /// Designer-style setup. BeginInit and SuspendLayout are paired with EndInit and
        /// ResumeLayout at the end, so column and layout changes apply in one pass. The user cannot
        /// add or delete rows, so the grid holds only the rows added from the option table. The
        /// columns cannot be sorted, so rows keep their array order. The Item column is read-only,
        /// so only the Setting column can be edited. The English header texts set here are defaults
        /// that SetMuiUI replaces straight away.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            dataGridView1 = new BaseLib.AttributeValueDGV(components);
            Item = new DataGridViewTextBoxColumn();
            Setting = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();

            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Item, Setting });
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(0, 0);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowTemplate.Height = 24;
            dataGridView1.Size = new Size(587, 381);
            dataGridView1.TabIndex = 0;
            dataGridView1.CurrentCellDirtyStateChanged += new EventHandler(dataGridView1_CurrentCellDirtyStateChanged);

            Item.HeaderText = "Item";
            Item.Name = "Item";
            Item.ReadOnly = true;
            Item.SortMode = DataGridViewColumnSortMode.NotSortable;
            Item.Width = 180;

            Setting.HeaderText = "Setting";
            Setting.Name = "Setting";
            Setting.SortMode = DataGridViewColumnSortMode.NotSortable;
            Setting.Width = 180;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(587, 381);
            Controls.Add(dataGridView1);
            Name = "ValueAddedForm";
            Text = "ValueAddedForm";
            ((ISupportInitialize)dataGridView1).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// A cell whose editor is still open normally keeps its new value uncommitted until focus
        /// leaves the cell. Committing as soon as the cell turns dirty pushes each change into the
        /// grid right away. FileDirty is set on every dirty edit, even if the value ends up the
        /// same as before.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
                AppScope.Instance().FileDirty = true;
            }
        }

        /// <summary>
        /// Fills the column headers and the form title from the app's string table for the current
        /// langId. It needs the columns created by InitializeComponent. Suspending and resuming
        /// layout around the three text changes, then calling PerformLayout, lays the form out once
        /// instead of after each change.
        /// </summary>
        public void SetMuiUI()
        {
            SuspendLayout();

            Item.HeaderText = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1121);
            Setting.HeaderText = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1136);
            Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1171);

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
