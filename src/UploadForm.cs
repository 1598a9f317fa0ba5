/*
 * Tab form that reads datalogs from a connected locator over USB, shows how many entries each log
 * holds, and lets the user preview a log on a map, export it to a text, CSV, KML, shapefile or
 * Excel file, erase it on the device, or save and reopen all four logs as one combined file.
 * Plugging in a device runs OnPlugged, which records the locator type and pulls each log the
 * device supports through a download popup into a shared buffer and then into the matching Datalog
 * object. The four logs, LogLocator and the saved flags are shared by every handler, and UpdateUI
 * turns that state into control visibility and enabled states. The time, date and distance choices
 * are read from Settings at construction and written back on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BaseLib;

namespace vLocFormsCpp
{
    public class UploadForm : TabBase
    {
        /// <summary>
        /// Locator type the loaded logs came from, set from the plugged device or from an opened
        /// set file, so export and panel choices follow the logs rather than whatever is connected
        /// now.
        /// </summary>
        Locator LogLocator;
        AFrameDatalog AfDatalog;
        Datalog LocateDatalog;
        Datalog DmDatalog;
        VectorBarDatalog VbDatalog;
        /// <summary>
        /// Each saved flag becomes true once its log is exported or the whole set is saved, and all
        /// are reset to false after a fresh import; while true, the matching erase button skips the
        /// confirmation prompt.
        /// </summary>
        Boolean AFrameLogSaved;
        Boolean LocateLogSaved;
        Boolean DmLogSaved;
        Boolean VbLogSaved;
        DatalogFormatter datalogFormatter;

        /// <summary>
        /// Each request code is sent through HidUniversalCommand, and the log is cleared locally
        /// only when the device replies with the matching cleared code below.
        /// </summary>
        const UInt32 HidRequestClearAFrameLog = 4370;
        const UInt32 HidClearedAFrameLog = 8466;
        const UInt32 HidRequestClearLocateLog = 4366;
        const UInt32 HidClearedLocateLog = 8462;
        const UInt32 HidRequestClearDmLog = 4373;
        const UInt32 HidClearedDmLog = 8469;

        private System.Windows.Forms.Panel panelVB;
        private System.Windows.Forms.Button btnVbLogPreview;
        private System.Windows.Forms.TextBox textVbLogCount;
        private System.Windows.Forms.Label labelVbLog;
        private System.Windows.Forms.Button btnVbLogErase;
        private System.Windows.Forms.Button btnVbLogExport;
        private System.Windows.Forms.Button btnLocateLogPreview;
        private System.Windows.Forms.Button btnAFramePreview;
        private System.Windows.Forms.Button btnDMLogPreview;
        private System.Windows.Forms.TextBox textLocateLogCount;
        private System.Windows.Forms.TextBox textAFrameLogCount;
        private System.Windows.Forms.Panel panelDM;
        private System.Windows.Forms.Button btnLocateLogExport;
        private System.Windows.Forms.Button btnDMLogExport;
        private System.Windows.Forms.Button btnAFrameExport;
        private System.Windows.Forms.Button btnSaveDatalogSet;
        private System.Windows.Forms.Button btnOpenDatalogSet;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog exportFileDialog;
        private System.Windows.Forms.RadioButton UTCSelect;
        private System.Windows.Forms.RadioButton LocalSelect;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton UKDate;
        private System.Windows.Forms.RadioButton USDate;
        private System.Windows.Forms.RadioButton CNDate;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton FeetSelect;
        private System.Windows.Forms.RadioButton MetresSelect;
        private System.Windows.Forms.Button btnLocateLogErase;
        private System.Windows.Forms.Button btnDMLogErase;
        private System.Windows.Forms.Button btnAFrameErase;
        private System.Windows.Forms.Label labelLocateLog;
        private System.Windows.Forms.Label labelDmLog;
        private System.Windows.Forms.Label labelAFrame;
        private System.Windows.Forms.Label labelFootOff;
        private System.Windows.Forms.TextBox textDmLogCount;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Limits what the set file reader will build to Int32 and byte arrays, the only two types
        /// SaveDatalogSet writes; any other type name throws SerializationException, which
        /// OpenDatalogSet catches and reports.
        /// </summary>
        sealed class DatalogSetBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(Int32).FullName)
                    return typeof(Int32);
                if (typeName == typeof(Byte[]).FullName)
                    return typeof(Byte[]);
                throw new SerializationException(typeName);
            }
        }

    public UploadForm()
    {
        try
        {
            // If anything in setup throws, the catch disposes the half-built form before
            // rethrowing the exception.
            InitializeComponent();
            SetMuiUI();            

            UTCSelect.Checked = Settings.Instance().UploadUtcSelect;
            LocalSelect.Checked = !UTCSelect.Checked;

            // The VB panel takes the DM panel's place; UpdateUI never shows both, since one needs
            // a DM2 and the other a VB locator.
            panelVB.Top = panelDM.Top;

            // Goes through the DateFormat setter, which checks exactly one of the three date radio
            // buttons.
            DateFormat = (DatalogDateFormat)Settings.Instance().UploadDateFormat;
		
            MetresSelect.Checked = Settings.Instance().UploadMetresSelect;
            FeetSelect.Checked = !MetresSelect.Checked;

            // 0x10000 bytes (64 KiB) shared by every device upload; each ImportDatalog call fills
            // it and then parses it.
            dataArray = new byte[0x10000];
            AfDatalog = new AFrameDatalog();
            LocateDatalog = new Datalog();
            DmDatalog = new Datalog();
            VbDatalog = new VectorBarDatalog();
            LogLocator = new Locator();
        }
        catch
        {
            base.Dispose(true);
            throw;
        }
    }


    /// <summary>
    /// Runs from Dispose, so the time, date and unit options the user chose last are what the
    /// constructor loads next time.
    /// </summary>
    private void SaveSettingsAndCleanUp()
    {
            // Store values in memory
        Settings.Instance().UploadUtcSelect = UTCSelect.Checked;
	Settings.Instance().UploadDateFormat = (int)DateFormat;
	Settings.Instance().UploadMetresSelect = MetresSelect.Checked;
        Settings.Instance().Save();

            // Clean up any components being used.
        if (components != null) 
        {
            components.Dispose();
        }
    }

    override
    protected void OnPlugged()
    {
        // Takes the locator type before importing so that later exports and panel visibility match
        // the device the logs came from.
        LogLocator.Value = AppScope.Instance().UsbLocator.Value;

        ImportDatalogSet();
    }

    override 
    protected void OnUnplugged()
    {
        // The logs stay loaded after unplugging; only the erase buttons change, because they need
        // a valid UsbHandle.
        UpdateUI();
    }

    /// <summary>
    /// Rebuilds the visible state from the data: preview and export need a non-empty log, and erase
    /// also needs a connected device. For example, with a DM2 plugged in and 12 DM entries, the DM
    /// panel shows "12" and all three DM buttons are enabled; after unplugging, erase turns off but
    /// preview and export stay on.
    /// </summary>
    protected void UpdateUI()
    {
	Boolean deviceConnected = UsbHandle != -1;
	Boolean DM = LogLocator == LocatorType.vLocDM2;
	Boolean VB = LogLocator == LocatorType.vLocVB;

        panelDM.Visible = DM;
        labelFootOff.Visible = DM;
        panelVB.Visible = VB;
	
	// Erase buttons are hidden altogether for a VB locator, even when the log has entries.
	btnAFrameErase.Visible = !VB;
	btnDMLogErase.Visible = !VB;
	btnLocateLogErase.Visible = !VB;
	btnVbLogErase.Visible = !VB;
	
	Int32 count = this.AfDatalog.Count;
	textAFrameLogCount.Text = count.ToString();
	btnAFramePreview.Enabled = AfDatalog.Count > 0;
	btnAFrameExport.Enabled = AfDatalog.Count > 0;
	btnAFrameErase.Enabled = deviceConnected && AfDatalog.Count > 0;
	
	count = DmDatalog.Count;
	textDmLogCount.Text = count.ToString();
	btnDMLogPreview.Enabled = DmDatalog.Count > 0;
	btnDMLogExport.Enabled = DmDatalog.Count > 0;
	btnDMLogErase.Enabled = deviceConnected && DmDatalog.Count > 0;
	
	count = LocateDatalog.Count;
	textLocateLogCount.Text = count.ToString();
	btnLocateLogPreview.Enabled = LocateDatalog.Count > 0;
	btnLocateLogExport.Enabled = LocateDatalog.Count > 0;
	btnLocateLogErase.Enabled = deviceConnected && LocateDatalog.Count > 0;
	
	count = VbDatalog.Count;
	textVbLogCount.Text = count.ToString();
	btnVbLogPreview.Enabled = VbDatalog.Count > 0;
	btnVbLogExport.Enabled = VbDatalog.Count > 0;
	btnVbLogErase.Enabled = deviceConnected && VbDatalog.Count > 0;
    }

    /// <summary>
    /// Passes the shared buffer and target to the popup, which must finish its modal dialog before
    /// ImportData reads the buffer; every log type goes through this same path.
    /// </summary>
    void ImportDatalog(Datalog datalog, 
		       DOWNLOAD_TARGET target)
    {
        DownloadPopup popup = DownloadPopup.Instance();

	popup.Upload(dataArray, target);
	popup.ShowDialog();

	datalog.ImportData(dataArray);

	dataLoaded = true;
	UpdateUI();
    }

    void ImportAFrameLog()
    {
	ImportDatalog(AfDatalog, DOWNLOAD_TARGET.AFrameLogUpload);
    }

    void ImportLocateLog()
    {
	ImportDatalog(LocateDatalog, DOWNLOAD_TARGET.LocatorLogUpload);
    }

    void ImportDmLog()
    {
	ImportDatalog(DmDatalog, DOWNLOAD_TARGET.DmLogUpload);
    }

    void ImportVbLog()
    {
	ImportDatalog(VbDatalog, DOWNLOAD_TARGET.VbLogUpload);
    }

    /// <summary>
    /// Reads the five values in the same order SaveDatalogSet writes them: the locator type as an
    /// Int32, then the A-frame, locate, DM and VB byte arrays. Only SerializationException is
    /// caught, so a missing or unreadable file throws to the caller after the finally block closes
    /// any open stream. If a later read fails, the logs read before it keep their new data but
    /// UpdateUI is not called.
    /// </summary>
    public void OpenDatalogSet(string filename)
    {
        FileStream fileStream = null;
	
	try
	{
	    BinaryFormatter binFormat = new BinaryFormatter();
	    binFormat.Binder = new DatalogSetBinder();
	    fileStream = new FileInfo(filename).OpenRead();

	    LogLocator.Value = (LocatorType) binFormat.Deserialize(fileStream);

	    AfDatalog.ImportData((byte[])binFormat.Deserialize(fileStream));
	    LocateDatalog.ImportData((byte[])binFormat.Deserialize(fileStream));
	    DmDatalog.ImportData((byte[])binFormat.Deserialize(fileStream));
	    VbDatalog.ImportData((byte[])binFormat.Deserialize(fileStream));

	    dataLoaded = true;
	    UpdateUI();
	}
	catch(SerializationException)
	{
	    MessageBox.Show(
		AppScope.Instance().GetStringText(
		    AppScope.Instance().langId,
		    1196),
		AppScope.Instance().GetStringText(
		    AppScope.Instance().langId,
		    1197),
		MessageBoxButtons.OK, 
		MessageBoxIcon.Exclamation);
	}
	finally
	{
	    if(fileStream != null)
	    {
		fileStream.Close();
	    }
	}
    }

    /// <summary>
    /// Chooses which logs to pull by the connected locator: A-frame and locate need datalog
    /// support, the DM log only a DM2 and the VB log only a VB. Logs that are not pulled keep their
    /// earlier contents.
    /// </summary>
    public void ImportDatalogSet()
    {
	if(AppScope.Instance().UsbLocator.SupportsDatalog)
	{
	    ImportAFrameLog();
	    ImportLocateLog();
	}

	if(AppScope.Instance().UsbLocator == LocatorType.vLocDM2)
	{
	    ImportDmLog();
	}
	
	if(AppScope.Instance().UsbLocator == LocatorType.vLocVB)
	{
	    ImportVbLog();
	}
	
	// Fresh device data counts as unsaved, so erasing any log after import asks for confirmation
	// first.
	AFrameLogSaved = false;
	LocateLogSaved = false;
	DmLogSaved = false;
	VbLogSaved = false;
    }

    /// <summary>
    /// Writes the locator type and then the four logs in a fixed order that OpenDatalogSet depends
    /// on. Any exception is caught and reported, and the saved flags become true only after all
    /// five writes succeed.
    /// </summary>
    void SaveDatalogSet(string filename)
    {
        FileStream fileStream = null;
	
	try
	{
	    BinaryFormatter binFormat = new BinaryFormatter();
	    fileStream = new FileInfo(filename).Create();

	    binFormat.Serialize(fileStream, (Int32) LogLocator.Value);

	    binFormat.Serialize(fileStream, AfDatalog.ExportData());
	    binFormat.Serialize(fileStream, LocateDatalog.ExportData());
	    binFormat.Serialize(fileStream, DmDatalog.ExportData());
	    binFormat.Serialize(fileStream, VbDatalog.ExportData());

	    AFrameLogSaved = true;
	    LocateLogSaved = true;
	    DmLogSaved = true;
	    VbLogSaved = true;
	}
	catch(Exception)
	{
	    MessageBox.Show(
		AppScope.Instance().GetStringText(
		    AppScope.Instance().langId,
		    1194),
		AppScope.Instance().GetStringText(
		    AppScope.Instance().langId,
		    1195),
		MessageBoxButtons.OK, 
		MessageBoxIcon.Exclamation);
	}
	finally
	{
	    if(fileStream != null)
	    {
		fileStream.Close();
	    }
	}
    }

    /// <summary>
    /// A new formatter is built for each export, so the Show*Info flags set by one export handler
    /// never carry over to the next.
    /// </summary>
    void CreateFormatter()
    {
	// FilterIndex is 1-based, so subtracting 1 maps the first filter to 0. Plain text and CSV both
	// use the CSV formatter. CSV takes the language's list separator, which differs from its
	// decimal separator.
	switch( exportFileDialog.FilterIndex - 1 )
	{
	case 0: // Plain Text
	case 1: // Comma Separated Values
	    datalogFormatter = new DatalogCsvFormatter { sep = exportFileDialog.FilterIndex == 1 ? "\t" : CultureInfo.CurrentCulture.TextInfo.ListSeparator };
	    break;
	case 2: // Keyhole Markup Language
	    datalogFormatter = new DatalogKmlFormatter();
	    break;
	case 3: // ESRI ShapeFile
	    datalogFormatter = new DatalogShpFormatter();
	    break;
	case 4: // Microsoft Excel
	    datalogFormatter = new DatalogXlsFormatter();
	    break;
	}
	
	// The output options come from the radio buttons at export time, not from the stored settings.
	datalogFormatter.DateFormat = DateFormat;
	datalogFormatter.TimeRefUtc = UTCSelect.Checked;
	datalogFormatter.LengthUnitsMetres = MetresSelect.Checked;
    }

    /// <summary>
    /// Maps the three date radio buttons to the format. The setter clears all three before checking
    /// one, so a value outside the three cases leaves none checked, and the getter then falls back
    /// to UkDate; the getter checks US first, then CN, and otherwise returns UK.
    /// </summary>
    DatalogDateFormat DateFormat
    {
	set
	{
	    UKDate.Checked = false;
	    USDate.Checked = false;
	    CNDate.Checked = false;
      
	    if(value == DatalogDateFormat.UkDate)
	    {
		UKDate.Checked = true;
	    }
	    else if (value == DatalogDateFormat.UsDate)
	    {
		USDate.Checked = true;
	    }
	    else if (value == DatalogDateFormat.CnDate)
	    {
		CNDate.Checked = true;
	    }
	}
        get
        {
            if (USDate.Checked)
                return DatalogDateFormat.UsDate;
            else if (CNDate.Checked)
                return DatalogDateFormat.CnDate;
            else
                return DatalogDateFormat.UkDate;
        }
    }

    /// <summary>
    /// Builds the controls, positions and default checks; groupBox4 starts hidden, so the Open and
    /// Save set buttons are not shown unless something else makes that group visible.
    /// </summary>
    private void InitializeComponent()
    {
        this.btnLocateLogExport = new System.Windows.Forms.Button();
        this.btnDMLogExport = new System.Windows.Forms.Button();
        this.btnAFrameExport = new System.Windows.Forms.Button();
        this.UTCSelect = new System.Windows.Forms.RadioButton();
        this.LocalSelect = new System.Windows.Forms.RadioButton();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.CNDate = new System.Windows.Forms.RadioButton();
        this.UKDate = new System.Windows.Forms.RadioButton();
        this.USDate = new System.Windows.Forms.RadioButton();
        this.groupBox3 = new System.Windows.Forms.GroupBox();
        this.FeetSelect = new System.Windows.Forms.RadioButton();
        this.MetresSelect = new System.Windows.Forms.RadioButton();
        this.btnLocateLogErase = new System.Windows.Forms.Button();
        this.btnDMLogErase = new System.Windows.Forms.Button();
        this.btnAFrameErase = new System.Windows.Forms.Button();
        this.labelLocateLog = new System.Windows.Forms.Label();
        this.labelDmLog = new System.Windows.Forms.Label();
        this.labelAFrame = new System.Windows.Forms.Label();
        this.labelFootOff = new System.Windows.Forms.Label();
        this.panelDM = new System.Windows.Forms.Panel();
        this.btnDMLogPreview = new System.Windows.Forms.Button();
        this.textDmLogCount = new System.Windows.Forms.TextBox();
        this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
        this.textLocateLogCount = new System.Windows.Forms.TextBox();
        this.textAFrameLogCount = new System.Windows.Forms.TextBox();
        this.btnLocateLogPreview = new System.Windows.Forms.Button();
        this.btnAFramePreview = new System.Windows.Forms.Button();
        this.btnSaveDatalogSet = new System.Windows.Forms.Button();
        this.btnOpenDatalogSet = new System.Windows.Forms.Button();
        this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
        this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.panelVB = new System.Windows.Forms.Panel();
        this.btnVbLogPreview = new System.Windows.Forms.Button();
        this.textVbLogCount = new System.Windows.Forms.TextBox();
        this.labelVbLog = new System.Windows.Forms.Label();
        this.btnVbLogErase = new System.Windows.Forms.Button();
        this.btnVbLogExport = new System.Windows.Forms.Button();
        this.groupBox1.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.groupBox3.SuspendLayout();
        this.panelDM.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.panelVB.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnLocateLogExport
        // 
        this.btnLocateLogExport.Enabled = false;
        this.btnLocateLogExport.Location = new System.Drawing.Point(343, 96);
        this.btnLocateLogExport.Name = "btnLocateLogExport";
        this.btnLocateLogExport.Size = new System.Drawing.Size(80, 25);
        this.btnLocateLogExport.TabIndex = 2;
        this.btnLocateLogExport.Text = "Export";
        this.btnLocateLogExport.UseVisualStyleBackColor = true;
        this.btnLocateLogExport.Click += new System.EventHandler(this.btnLocateLogExport_Click);
        // 
        // btnDMLogExport
        // 
        this.btnDMLogExport.Enabled = false;
        this.btnDMLogExport.Location = new System.Drawing.Point(329, 8);
        this.btnDMLogExport.Name = "btnDMLogExport";
        this.btnDMLogExport.Size = new System.Drawing.Size(80, 25);
        this.btnDMLogExport.TabIndex = 3;
        this.btnDMLogExport.Text = "Export";
        this.btnDMLogExport.UseVisualStyleBackColor = true;
        this.btnDMLogExport.Click += new System.EventHandler(this.btnDMLogExport_Click);
        // 
        // btnAFrameExport
        // 
        this.btnAFrameExport.Enabled = false;
        this.btnAFrameExport.Location = new System.Drawing.Point(343, 41);
        this.btnAFrameExport.Name = "btnAFrameExport";
        this.btnAFrameExport.Size = new System.Drawing.Size(80, 25);
        this.btnAFrameExport.TabIndex = 4;
        this.btnAFrameExport.Text = "Export";
        this.btnAFrameExport.UseVisualStyleBackColor = true;
        this.btnAFrameExport.Click += new System.EventHandler(this.btnAFrameExport_Click);
        // 
        // UTCSelect
        // 
        this.UTCSelect.AutoSize = true;
        this.UTCSelect.Checked = true;
        this.UTCSelect.Location = new System.Drawing.Point(6, 19);
        this.UTCSelect.Name = "UTCSelect";
        this.UTCSelect.Size = new System.Drawing.Size(89, 21);
        this.UTCSelect.TabIndex = 5;
        this.UTCSelect.TabStop = true;
        this.UTCSelect.Text = "UTC Time";
        this.UTCSelect.UseVisualStyleBackColor = true;
        // 
        // LocalSelect
        // 
        this.LocalSelect.AutoSize = true;
        this.LocalSelect.Location = new System.Drawing.Point(6, 41);
        this.LocalSelect.Name = "LocalSelect";
        this.LocalSelect.Size = new System.Drawing.Size(95, 21);
        this.LocalSelect.TabIndex = 6;
        this.LocalSelect.Text = "Local Time";
        this.LocalSelect.UseVisualStyleBackColor = true;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.UTCSelect);
        this.groupBox1.Controls.Add(this.LocalSelect);
        this.groupBox1.Location = new System.Drawing.Point(582, 22);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(132, 64);
        this.groupBox1.TabIndex = 7;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Time";
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.CNDate);
        this.groupBox2.Controls.Add(this.UKDate);
        this.groupBox2.Controls.Add(this.USDate);
        this.groupBox2.Location = new System.Drawing.Point(582, 93);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(132, 86);
        this.groupBox2.TabIndex = 8;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Date";
        // 
        // CNDate
        // 
        this.CNDate.AutoSize = true;
        this.CNDate.Location = new System.Drawing.Point(6, 63);
        this.CNDate.Name = "CNDate";
        this.CNDate.Size = new System.Drawing.Size(112, 21);
        this.CNDate.TabIndex = 7;
        this.CNDate.TabStop = true;
        this.CNDate.Text = "YYYY/MM/DD";
        this.CNDate.UseVisualStyleBackColor = true;
        // 
        // UKDate
        // 
        this.UKDate.AutoSize = true;
        this.UKDate.Checked = true;
        this.UKDate.Location = new System.Drawing.Point(6, 19);
        this.UKDate.Name = "UKDate";
        this.UKDate.Size = new System.Drawing.Size(112, 21);
        this.UKDate.TabIndex = 5;
        this.UKDate.TabStop = true;
        this.UKDate.Text = "DD/MM/YYYY";
        this.UKDate.UseVisualStyleBackColor = true;
        // 
        // USDate
        // 
        this.USDate.AutoSize = true;
        this.USDate.Location = new System.Drawing.Point(6, 41);
        this.USDate.Name = "USDate";
        this.USDate.Size = new System.Drawing.Size(112, 21);
        this.USDate.TabIndex = 6;
        this.USDate.TabStop = true;
        this.USDate.Text = "MM/DD/YYYY";
        this.USDate.UseVisualStyleBackColor = true;
        // 
        // groupBox3
        // 
        this.groupBox3.Controls.Add(this.FeetSelect);
        this.groupBox3.Controls.Add(this.MetresSelect);
        this.groupBox3.Location = new System.Drawing.Point(582, 185);
        this.groupBox3.Name = "groupBox3";
        this.groupBox3.Size = new System.Drawing.Size(132, 64);
        this.groupBox3.TabIndex = 9;
        this.groupBox3.TabStop = false;
        this.groupBox3.Text = "Distance";
        // 
        // FeetSelect
        // 
        this.FeetSelect.AutoSize = true;
        this.FeetSelect.Location = new System.Drawing.Point(6, 41);
        this.FeetSelect.Name = "FeetSelect";
        this.FeetSelect.Size = new System.Drawing.Size(54, 21);
        this.FeetSelect.TabIndex = 5;
        this.FeetSelect.TabStop = true;
        this.FeetSelect.Text = "Feet";
        this.FeetSelect.UseVisualStyleBackColor = true;
        // 
        // MetresSelect
        // 
        this.MetresSelect.AutoSize = true;
        this.MetresSelect.Checked = true;
        this.MetresSelect.Location = new System.Drawing.Point(6, 19);
        this.MetresSelect.Name = "MetresSelect";
        this.MetresSelect.Size = new System.Drawing.Size(69, 21);
        this.MetresSelect.TabIndex = 6;
        this.MetresSelect.TabStop = true;
        this.MetresSelect.Text = "Meters";
        this.MetresSelect.UseVisualStyleBackColor = true;
        // 
        // btnLocateLogErase
        // 
        this.btnLocateLogErase.Enabled = false;
        this.btnLocateLogErase.Location = new System.Drawing.Point(435, 96);
        this.btnLocateLogErase.Name = "btnLocateLogErase";
        this.btnLocateLogErase.Size = new System.Drawing.Size(80, 25);
        this.btnLocateLogErase.TabIndex = 10;
        this.btnLocateLogErase.Text = "Erase";
        this.btnLocateLogErase.UseVisualStyleBackColor = true;
        this.btnLocateLogErase.Click += new System.EventHandler(this.btnLocateLogErase_Click);
        // 
        // btnDMLogErase
        // 
        this.btnDMLogErase.Enabled = false;
        this.btnDMLogErase.Location = new System.Drawing.Point(421, 8);
        this.btnDMLogErase.Name = "btnDMLogErase";
        this.btnDMLogErase.Size = new System.Drawing.Size(80, 25);
        this.btnDMLogErase.TabIndex = 11;
        this.btnDMLogErase.Text = "Erase";
        this.btnDMLogErase.UseVisualStyleBackColor = true;
        this.btnDMLogErase.Click += new System.EventHandler(this.btnDMLogErase_Click);
        // 
        // btnAFrameErase
        // 
        this.btnAFrameErase.Enabled = false;
        this.btnAFrameErase.Location = new System.Drawing.Point(435, 41);
        this.btnAFrameErase.Name = "btnAFrameErase";
        this.btnAFrameErase.Size = new System.Drawing.Size(80, 25);
        this.btnAFrameErase.TabIndex = 12;
        this.btnAFrameErase.Text = "Erase";
        this.btnAFrameErase.UseVisualStyleBackColor = true;
        this.btnAFrameErase.Click += new System.EventHandler(this.btnAFrameErase_Click);
        // 
        // labelLocateLog
        // 
        this.labelLocateLog.AutoSize = true;
        this.labelLocateLog.Location = new System.Drawing.Point(32, 101);
        this.labelLocateLog.Name = "labelLocateLog";
        this.labelLocateLog.Size = new System.Drawing.Size(153, 17);
        this.labelLocateLog.TabIndex = 13;
        this.labelLocateLog.Text = "Locate Log:\r\n";
        // 
        // labelDmLog
        // 
        this.labelDmLog.AutoSize = true;
        this.labelDmLog.Location = new System.Drawing.Point(18, 12);
        this.labelDmLog.Name = "labelDmLog";
        this.labelDmLog.Size = new System.Drawing.Size(153, 34);
        this.labelDmLog.TabIndex = 14;
        this.labelDmLog.Text = "DM Log:\r\n(Foot On)";
        // 
        // labelAFrame
        // 
        this.labelAFrame.AutoSize = true;
        this.labelAFrame.Location = new System.Drawing.Point(32, 45);
        this.labelAFrame.Name = "labelAFrame";
        this.labelAFrame.Size = new System.Drawing.Size(153, 17);
        this.labelAFrame.TabIndex = 15;
        this.labelAFrame.Text = "A-Frame:";
        // 
        // labelFootOff
        // 
        this.labelFootOff.AutoSize = true;
        this.labelFootOff.Location = new System.Drawing.Point(32, 118);
        this.labelFootOff.Name = "labelFootOff";
        this.labelFootOff.Size = new System.Drawing.Size(153, 17);
        this.labelFootOff.TabIndex = 16;
        this.labelFootOff.Text = "(Foot Off)";
        // 
        // panelDM
        // 
        this.panelDM.Controls.Add(this.btnDMLogPreview);
        this.panelDM.Controls.Add(this.textDmLogCount);
        this.panelDM.Controls.Add(this.labelDmLog);
        this.panelDM.Controls.Add(this.btnDMLogErase);
        this.panelDM.Controls.Add(this.btnDMLogExport);
        this.panelDM.Location = new System.Drawing.Point(14, 138);
        this.panelDM.Name = "panelDM";
        this.panelDM.Size = new System.Drawing.Size(506, 52);
        this.panelDM.TabIndex = 17;
        // 
        // btnDMLogPreview
        // 
        this.btnDMLogPreview.Enabled = false;
        this.btnDMLogPreview.Location = new System.Drawing.Point(235, 8);
        this.btnDMLogPreview.Name = "btnDMLogPreview";
        this.btnDMLogPreview.Size = new System.Drawing.Size(80, 25);
        this.btnDMLogPreview.TabIndex = 16;
        this.btnDMLogPreview.Text = "Preview";
        this.btnDMLogPreview.UseVisualStyleBackColor = true;
        this.btnDMLogPreview.Click += new System.EventHandler(this.btnDMLogPreview_Click);
        // 
        // textDmLogCount
        // 
        this.textDmLogCount.Location = new System.Drawing.Point(180, 9);
        this.textDmLogCount.Name = "textDmLogCount";
        this.textDmLogCount.ReadOnly = true;
        this.textDmLogCount.Size = new System.Drawing.Size(34, 22);
        this.textDmLogCount.TabIndex = 15;
        this.textDmLogCount.TabStop = false;
        this.textDmLogCount.Text = "0";
        this.textDmLogCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // exportFileDialog
        // 
        this.exportFileDialog.Filter = "Plain text file (*.txt)|*.txt|Comma-separated values (*.csv)|*.csv|Keyhole markup language (*.kml)|*.kml|ESRI Shapefile (*.shp)|*.shp|Microsoft Excel (*.xls)|*.xls";
        // 
        // textLocateLogCount
        // 
        this.textLocateLogCount.Location = new System.Drawing.Point(194, 97);
        this.textLocateLogCount.Name = "textLocateLogCount";
        this.textLocateLogCount.ReadOnly = true;
        this.textLocateLogCount.Size = new System.Drawing.Size(34, 22);
        this.textLocateLogCount.TabIndex = 18;
        this.textLocateLogCount.TabStop = false;
        this.textLocateLogCount.Text = "0";
        this.textLocateLogCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // textAFrameLogCount
        // 
        this.textAFrameLogCount.Location = new System.Drawing.Point(194, 42);
        this.textAFrameLogCount.Name = "textAFrameLogCount";
        this.textAFrameLogCount.ReadOnly = true;
        this.textAFrameLogCount.Size = new System.Drawing.Size(34, 22);
        this.textAFrameLogCount.TabIndex = 19;
        this.textAFrameLogCount.TabStop = false;
        this.textAFrameLogCount.Text = "0";
        this.textAFrameLogCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // btnLocateLogPreview
        // 
        this.btnLocateLogPreview.Enabled = false;
        this.btnLocateLogPreview.Location = new System.Drawing.Point(249, 96);
        this.btnLocateLogPreview.Name = "btnLocateLogPreview";
        this.btnLocateLogPreview.Size = new System.Drawing.Size(80, 25);
        this.btnLocateLogPreview.TabIndex = 20;
        this.btnLocateLogPreview.Text = "Preview";
        this.btnLocateLogPreview.UseVisualStyleBackColor = true;
        this.btnLocateLogPreview.Click += new System.EventHandler(this.btnLocateLogPreview_Click);
        // 
        // btnAFramePreview
        // 
        this.btnAFramePreview.Enabled = false;
        this.btnAFramePreview.Location = new System.Drawing.Point(249, 41);
        this.btnAFramePreview.Name = "btnAFramePreview";
        this.btnAFramePreview.Size = new System.Drawing.Size(80, 25);
        this.btnAFramePreview.TabIndex = 21;
        this.btnAFramePreview.Text = "Preview";
        this.btnAFramePreview.UseVisualStyleBackColor = true;
        this.btnAFramePreview.Click += new System.EventHandler(this.btnAFramePreview_Click);
        // 
        // btnSaveDatalogSet
        // 
        this.btnSaveDatalogSet.Location = new System.Drawing.Point(189, 24);
        this.btnSaveDatalogSet.Name = "btnSaveDatalogSet";
        this.btnSaveDatalogSet.Size = new System.Drawing.Size(80, 25);
        this.btnSaveDatalogSet.TabIndex = 22;
        this.btnSaveDatalogSet.Text = "Save";
        this.btnSaveDatalogSet.UseVisualStyleBackColor = true;
        this.btnSaveDatalogSet.Click += new System.EventHandler(this.btnSaveDatalogSet_Click);
        // 
        // btnOpenDatalogSet
        // 
        this.btnOpenDatalogSet.Location = new System.Drawing.Point(25, 24);
        this.btnOpenDatalogSet.Name = "btnOpenDatalogSet";
        this.btnOpenDatalogSet.Size = new System.Drawing.Size(80, 25);
        this.btnOpenDatalogSet.TabIndex = 23;
        this.btnOpenDatalogSet.Text = "Open";
        this.btnOpenDatalogSet.UseVisualStyleBackColor = true;
        this.btnOpenDatalogSet.Click += new System.EventHandler(this.btnOpenDatalogSet_Click);
        // 
        // saveFileDialog
        // 
        this.saveFileDialog.Filter = "Data Log Files (*.vmlog)|*.vmlog";
        // 
        // openFileDialog
        // 
        this.openFileDialog.Filter = "Data Log Files (*.vmlog)|*.vmlog";
        // 
        // groupBox4
        // 
        this.groupBox4.Controls.Add(this.btnOpenDatalogSet);
        this.groupBox4.Controls.Add(this.btnSaveDatalogSet);
        this.groupBox4.Location = new System.Drawing.Point(174, 253);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new System.Drawing.Size(234, 64);
        this.groupBox4.TabIndex = 24;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Combined Data Log";
        this.groupBox4.Visible = false;
        // 
        // panelVB
        // 
        this.panelVB.Controls.Add(this.btnVbLogPreview);
        this.panelVB.Controls.Add(this.textVbLogCount);
        this.panelVB.Controls.Add(this.labelVbLog);
        this.panelVB.Controls.Add(this.btnVbLogErase);
        this.panelVB.Controls.Add(this.btnVbLogExport);
        this.panelVB.Location = new System.Drawing.Point(14, 195);
        this.panelVB.Name = "panelVB";
        this.panelVB.Size = new System.Drawing.Size(506, 52);
        this.panelVB.TabIndex = 25;
        // 
        // btnVbLogPreview
        // 
        this.btnVbLogPreview.Enabled = false;
        this.btnVbLogPreview.Location = new System.Drawing.Point(235, 8);
        this.btnVbLogPreview.Name = "btnVbLogPreview";
        this.btnVbLogPreview.Size = new System.Drawing.Size(80, 25);
        this.btnVbLogPreview.TabIndex = 16;
        this.btnVbLogPreview.Text = "Preview";
        this.btnVbLogPreview.UseVisualStyleBackColor = true;
        this.btnVbLogPreview.Click += new System.EventHandler(this.btnVbLogPreview_Click);
        // 
        // textVbLogCount
        // 
        this.textVbLogCount.Location = new System.Drawing.Point(180, 9);
        this.textVbLogCount.Name = "textVbLogCount";
        this.textVbLogCount.ReadOnly = true;
        this.textVbLogCount.Size = new System.Drawing.Size(34, 22);
        this.textVbLogCount.TabIndex = 15;
        this.textVbLogCount.TabStop = false;
        this.textVbLogCount.Text = "0";
        this.textVbLogCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // labelVbLog
        // 
        this.labelVbLog.AutoSize = true;
        this.labelVbLog.Location = new System.Drawing.Point(18, 12);
        this.labelVbLog.Name = "labelVbLog";
        this.labelVbLog.Size = new System.Drawing.Size(99, 17);
        this.labelVbLog.TabIndex = 14;
        this.labelVbLog.Text = "Vector Bar:";
        // 
        // btnVbLogErase
        // 
        this.btnVbLogErase.Enabled = false;
        this.btnVbLogErase.Location = new System.Drawing.Point(421, 8);
        this.btnVbLogErase.Name = "btnVbLogErase";
        this.btnVbLogErase.Size = new System.Drawing.Size(80, 25);
        this.btnVbLogErase.TabIndex = 11;
        this.btnVbLogErase.Text = "Erase";
        this.btnVbLogErase.UseVisualStyleBackColor = true;
        this.btnVbLogErase.Click += new System.EventHandler(this.btnVbLogErase_Click);
        // 
        // btnVbLogExport
        // 
        this.btnVbLogExport.Enabled = false;
        this.btnVbLogExport.Location = new System.Drawing.Point(329, 8);
        this.btnVbLogExport.Name = "btnVbLogExport";
        this.btnVbLogExport.Size = new System.Drawing.Size(80, 25);
        this.btnVbLogExport.TabIndex = 3;
        this.btnVbLogExport.Text = "Export";
        this.btnVbLogExport.UseVisualStyleBackColor = true;
        this.btnVbLogExport.Click += new System.EventHandler(this.btnVbLogExport_Click);
        // 
        // UploadForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(719, 343);
        this.Controls.Add(this.panelVB);
        this.Controls.Add(this.groupBox4);
        this.Controls.Add(this.btnAFramePreview);
        this.Controls.Add(this.btnLocateLogPreview);
        this.Controls.Add(this.textAFrameLogCount);
        this.Controls.Add(this.textLocateLogCount);
        this.Controls.Add(this.panelDM);
        this.Controls.Add(this.labelFootOff);
        this.Controls.Add(this.labelAFrame);
        this.Controls.Add(this.labelLocateLog);
        this.Controls.Add(this.btnAFrameErase);
        this.Controls.Add(this.btnLocateLogErase);
        this.Controls.Add(this.groupBox3);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.btnAFrameExport);
        this.Controls.Add(this.btnLocateLogExport);
        this.Name = "UploadForm";
        this.Text = "UploadForm";
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.groupBox3.ResumeLayout(false);
        this.groupBox3.PerformLayout();
        this.panelDM.ResumeLayout(false);
        this.panelDM.PerformLayout();
        this.groupBox4.ResumeLayout(false);
        this.panelVB.ResumeLayout(false);
        this.panelVB.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Shared export pattern: strip the old extension, ask for a file, build a formatter for the
    /// chosen type, set the log-specific flags, and mark the log as saved only when WriteDatalog
    /// reports success.
    /// </summary>
    private void btnLocateLogExport_Click(System.Object sender, System.EventArgs e)
    {
	ClearFileExtension();

	if(exportFileDialog.ShowDialog() == DialogResult.OK)
	{
	    CreateFormatter();
	    
	    // SD info is added for every locator except the DM2. ML info is added only for the ML2.
	    // The log's own locator counts, so a set opened from a file exports as it was logged.
	    if(LogLocator != LocatorType.vLocDM2)
	    {
		datalogFormatter.ShowSdInfo = true;
		
		if(LogLocator == LocatorType.vLocML2)
		{
		    datalogFormatter.ShowMlInfo = true;
		}
	    }

	    if(datalogFormatter.WriteDatalog(
		   exportFileDialog.FileName, 
		   LocateDatalog))
	    {
		LocateLogSaved = true;
	    }
	}
    }
    
    private void btnDMLogExport_Click(System.Object sender, System.EventArgs e)
    {
	ClearFileExtension();

	if(exportFileDialog.ShowDialog() == DialogResult.OK)
	{
	    // Turns on only the DM columns; the locate export is the only one that looks at
	    // LogLocator.
	    CreateFormatter();
	    
	    datalogFormatter.ShowDmInfo = true;

	    if(datalogFormatter.WriteDatalog(
		   exportFileDialog.FileName,
		   DmDatalog))
	    {
		DmLogSaved = true;
	    }
	}
    }
    
    private void btnAFrameExport_Click(System.Object sender, System.EventArgs e)
    {
	ClearFileExtension();

	if(exportFileDialog.ShowDialog() == DialogResult.OK)
	{
	    CreateFormatter();
	    
	    datalogFormatter.ShowAFrameInfo = true;

	    if(datalogFormatter.WriteDatalog(
		   exportFileDialog.FileName,
		   AfDatalog))
	    {
		AFrameLogSaved = true;
	    }
	}
    }

    private void btnVbLogExport_Click(System.Object sender, System.EventArgs e)
    {
	ClearFileExtension();

	if(exportFileDialog.ShowDialog() == DialogResult.OK)
	{
	    CreateFormatter();
	    
	    datalogFormatter.ShowVbInfo = true;

	    if(datalogFormatter.WriteDatalog(
		   exportFileDialog.FileName,
		   VbDatalog))
	    {
		VbLogSaved = true;
	    }
	}
    }

    /// <summary>
    /// Returns true only when OK is pressed; Cancel is the default button, so pressing Enter does
    /// not confirm the erase.
    /// </summary>
    bool UserConfirmedErase()
    {
        AppScope scope = AppScope.Instance();

	return (DialogResult.OK ==
		MessageBox.Show(
		    scope.GetStringText(
			scope.langId,
			1167),
		    scope.GetStringText(
			scope.langId,
			1166),
		    MessageBoxButtons.OKCancel,
		    MessageBoxIcon.Exclamation,
		    MessageBoxDefaultButton.Button2));
    }	
    
    private void btnAFrameErase_Click(System.Object sender, System.EventArgs e)
    {	
	// The short-circuit skips the prompt when the log has already been saved or exported.
	if(AFrameLogSaved || UserConfirmedErase())
	{
	    // The log is cleared on the device first; the local copy is cleared and the counts
	    // refreshed only if the reply equals the cleared code, and any other reply leaves both
	    // unchanged.
	    if(Module1.HidUniversalCommand(UsbHandle,
					   HidRequestClearAFrameLog,
					   200) == HidClearedAFrameLog)
	    {
		AfDatalog.Clear();
		UpdateUI();
	    }
	}
    }
    
    private void btnLocateLogErase_Click(System.Object sender, System.EventArgs e)
    {	
	if(LocateLogSaved || UserConfirmedErase())
	{
	    if(Module1.HidUniversalCommand(UsbHandle,
					   HidRequestClearLocateLog,
					   200) == HidClearedLocateLog)
	    {
		LocateDatalog.Clear();
		UpdateUI();
	    }
	}
    }

    private void btnDMLogErase_Click(System.Object sender, System.EventArgs e)
    {	
	if(DmLogSaved || UserConfirmedErase())
	{
	    if(Module1.HidUniversalCommand(UsbHandle,
					   HidRequestClearDmLog,
					   200) == HidClearedDmLog)
	    {
		DmDatalog.Clear();
		UpdateUI();
	    }
	}
    }

    private void btnVbLogErase_Click(System.Object sender, System.EventArgs e)
    {	
	MessageBox.Show("Implement this!");
    }
    
    private void btnAFramePreview_Click(System.Object sender, System.EventArgs e)
    {
	// A fresh preview form is created on every click, built from the log's current entries.
	MapPreviewForm mapPreview = new MapPreviewForm();

	mapPreview.GenerateMap(AfDatalog);
	mapPreview.ShowMapPreview();
    }

    private void btnLocateLogPreview_Click(System.Object sender, System.EventArgs e)
    {
	MapPreviewForm mapPreview = new MapPreviewForm();

	mapPreview.GenerateMap(LocateDatalog);
	mapPreview.ShowMapPreview();
    }
    
    private void btnDMLogPreview_Click(System.Object sender, System.EventArgs e)
    {
	MapPreviewForm mapPreview = new MapPreviewForm();

	mapPreview.GenerateMap(DmDatalog);
	mapPreview.ShowMapPreview();
    }

    private void btnVbLogPreview_Click(System.Object sender, System.EventArgs e)
    {
	MapPreviewForm mapPreview = new MapPreviewForm();

	mapPreview.GenerateMap(VbDatalog);
	mapPreview.ShowMapPreview();
    }
    
    private void btnSaveDatalogSet_Click(System.Object sender, System.EventArgs e)
    {
	if(saveFileDialog.ShowDialog() == DialogResult.OK)
	{
	    SaveDatalogSet(saveFileDialog.FileName);
	}
    }
    
    /// <summary>
    /// Public so the combined-set open can also be started from outside this tab; nothing is loaded
    /// if the dialog is cancelled.
    /// </summary>
    public void FileOpen()
    {
	if(openFileDialog.ShowDialog() == DialogResult.OK)
	{
	    OpenDatalogSet(openFileDialog.FileName);
	}	
    }
    
    private void btnOpenDatalogSet_Click(System.Object sender, System.EventArgs e)
    {
	FileOpen();
    }
    
    /// <summary>
    /// Replaces the designer's English captions with text for the current language. The layout is
    /// suspended while the texts change and then laid out once at the end.
    /// </summary>
    public void SetMuiUI()
    {
	base.SuspendLayout();

        AppScope scope = AppScope.Instance();
      
        btnLocateLogExport.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1147);
        btnDMLogExport.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1147);
        btnAFrameExport.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1147);
        UTCSelect.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1148);
        LocalSelect.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1149);
        groupBox1.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1150);
        groupBox2.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1151);
        groupBox3.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1152);
        FeetSelect.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1153);
        MetresSelect.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1154);
        btnLocateLogErase.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1155);
        btnDMLogErase.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1155);
        btnAFrameErase.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1155);
        labelLocateLog.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1156);
        labelDmLog.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1157);
        labelAFrame.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1158);
        labelFootOff.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1159);
        btnDMLogPreview.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1160);
        btnLocateLogPreview.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1160);
        btnAFramePreview.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1160);
        btnSaveDatalogSet.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1087);
        btnOpenDatalogSet.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1054);
        groupBox4.Text = scope.GetStringText(scope.langId, 1163);
        btnVbLogPreview.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1160);
        labelVbLog.Text = scope.GetStringText(scope.langId, 1164);
        btnVbLogErase.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1155);
        btnVbLogExport.Text = scope.GetStringText(scope.langId, Locator.TEXT_STR1147);
      
        this.Text = scope.GetStringText(scope.langId, 1165);
	base.ResumeLayout(false);
	base.PerformLayout();
    }

    /// <summary>
    /// Removes the extension left from the previous export before the dialog opens again. For
    /// example, "C:\logs\run.csv" becomes "C:\logs\run". The check is greater than zero, so a name
    /// with no dot, or one that starts with a dot, is left unchanged.
    /// </summary>
    private void ClearFileExtension()
    {
        int dotPosition = exportFileDialog.FileName.LastIndexOf('.');

        if (dotPosition > 0)
        {
            exportFileDialog.FileName = exportFileDialog.FileName.Remove(dotPosition);
        }
    }

    /// <summary>
    /// When called with disposing true, the settings are saved first, and the finally block makes
    /// sure the base dispose still runs if saving throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                SaveSettingsAndCleanUp();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
            base.Dispose(false);
    }
}
}
