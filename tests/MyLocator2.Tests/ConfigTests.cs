/*
 * Drives the configuration tabs through their real forms and checks that what a grid or the
 * frequency table shows survives packing into the tab's dataArray, clearing the page and unpacking
 * again. Private handlers and GenerateCode are reached by reflection, and a timer closes the modal
 * message box that a refused file opens. The tests read and change AppScope.Instance(), so
 * CfgLocator and langIndex set by one step are still in force for the next; the language test puts
 * langIndex back when it ends.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BaseLib;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Searches depth first: a child's own descendants are searched before its later siblings,
        /// the first control of type T wins, and the result is null when there is none.
        /// </summary>
        internal static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Only non-public instance methods are looked up, so a public method or a wrong name gives
        /// null here and the call then throws a NullReferenceException.
        /// </summary>
        static void Invoke(object form, string method, params object[] args)
        {
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        /// <summary>
        /// The writer is disposed before the file is read, so all the generated text has been
        /// flushed to the temporary file.
        /// </summary>
        static string Code(object form)
        {
            string path = Path.GetTempFileName();
            using (StreamWriter writer = new StreamWriter(path))
                Invoke(form, "GenerateCode", writer);
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Joins every cell value, row by row, with '|'. Convert.ToString turns null into an empty
        /// string and false into "False", so a row { "Mode", false } gives "Mode|False".
        /// </summary>
        static string Shown(DataGridView grid)
        {
            return string.Join("|", grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>())
                .Select(c => Convert.ToString(c.Value)));
        }

        // Chooses the last entry of every combo row and checks every check box row.
        static void Choose(AttributeValueDGV grid)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                string[] items = (string[])row.Tag;
                // A combo row's last cell is its combo box, so it gets its last choice, as {
                // "Mode", "A", "B" } gets "B"; a row with no choices has only its label and a
                // check box, so that check box is checked.
                row.Cells[row.Cells.Count - 1].Value = items.Length > 1 ? items[items.Length - 1] : (object)true;
            }
        }

        // Packs what the tab shows, clears the page, unpacks the packed bytes: the tab shows the same.
        static void RoundTrip(CfgTabBase tab, DataGridView grid)
        {
            string shown = Shown(grid);
            tab.PackData();
            // The bytes are copied because ClearPage fills dataArray with 0xFF.
            byte[] packed = (byte[])tab.dataArray.Clone();
            tab.ClearPage();
            // Clearing has to change what is shown, or the equality check after unpacking would
            // pass without proving anything.
            Assert.NotEqual(shown, Shown(grid));
            // The bytes are copied into the array the tab already holds, since UnpackData reads
            // tab.dataArray.
            packed.CopyTo(tab.dataArray, 0);
            tab.UnpackData();
            Assert.Equal(shown, Shown(grid));
        }

        // The first pack of a menu profile also turns on the fixed settings of menu 9.
        static void MenuRoundTrip(ProfileForm profile, DataGridView menu)
        {
            profile.PackData();
            profile.UnpackData();
            RoundTrip(profile, menu);
        }

        // The C lines of 17 packed words, each read low byte first at offset and xor'ed with mask.
        static string Words(byte[] data, int offset, int mask)
        {
            // Example: with offset 2 and mask 0xFFFF, bytes 0x34 0x12 read as 0x1234 and give the
            // line break, a tab and "0xEDCB,"; with mask 0 the word prints unchanged.
            return string.Concat(Enumerable.Range(0, 17).Select(i => string.Format("{0}\t0x{1:X4},",
                Environment.NewLine, BitConverter.ToUInt16(data, offset + 2 * i) ^ mask)));
        }

        static FrequencyForm Frequencies()
        {
            FrequencyForm form = new FrequencyForm();
            // Refill is called by reflection with an action that adds three rows, with the
            // frequencies 33000, 1 and 512 in that order; the sort and move checks below depend on
            // this order.
            Invoke(form, "Refill", new Action(() =>
            {
                form.frequencyTable.Rows.Add("33k", true, null, "", 33000, true, null, true, null, true, null, true, null, true, "Narrow", "33k");
                form.frequencyTable.Rows.Add("Radio", null, true, "Radio", 1, null, true, null, true, null, true, null, true, null, "", "Radio");
                form.frequencyTable.Rows.Add("512", true, true, "", 512, true, true, null, null, null, null, null, null, null, "Wide", "512");
            }));
            return form;
        }

        [Fact]
        public void ConfigurationFileKeepsEveryTabAfterNew()
        {
            // Fills all four tabs, saves the configuration, starts a new one, and expects opening
            // the saved file to bring back every tab and the locator type.
            Form1 main = new Form1();
            DataTable table = Find<FrequencyForm>(main).frequencyTable;
            DataGridView[] grids = { Find<AttributeValueDGV>(Find<HardwareForm>(main)), Find<AttributeValueDGV>(Find<ValueAddedForm>(main)),
                Find<DataGridView>(Find<ProfileForm>(main)) };
            Func<string[]> shown = () => grids.Select(Shown).Append(string.Join("|", table.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray))).ToArray();
            Choose((AttributeValueDGV)grids[0]);
            Choose((AttributeValueDGV)grids[1]);
            table.Rows.Add("33k", false, false, "", 33000, true, null, true, null, null, null, null, null, null, "Wide", "33k");
            grids[2].Rows[1].Cells[1].Value = true;
            // Packing and unpacking once here puts the settings that a first pack adds into the
            // expected state before it is saved.
            Find<ProfileForm>(main).PackData();
            Find<ProfileForm>(main).UnpackData();
            string[] before = shown();
            LocatorType locator = AppScope.Instance().CfgLocator.Value;
            string path = Path.GetTempFileName();
            main.SaveConfiguration(path);

            Invoke(main, "FileNew");
            // CfgLocator is set after FileNew, so the check after opening shows that
            // OpenConfiguration, not FileNew, sets it.
            AppScope.Instance().CfgLocator.Value = LocatorType.vLocPro2;
            Assert.NotEqual(before, shown());
            main.OpenConfiguration(path);
            Assert.Equal(before, shown());
            Assert.Equal(locator, AppScope.Instance().CfgLocator.Value);

            // A file that is no configuration is refused with a message and changes nothing.
            File.WriteAllText(path, "Meeting notes\nbring the locator\n");
            AppScope.Instance().FileDirty = true;
            string title = main.Text;
            // OpenConfiguration blocks in a modal message box; the timer's ticks still run while
            // that box is open, and every 200 ms the first modal form found is closed with OK.
            using (Timer ok = new Timer { Interval = 200, Enabled = true })
            {
                ok.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f.Modal) { f.DialogResult = DialogResult.OK; break; } };
                main.OpenConfiguration(path);
            }
            Assert.Equal(before, shown());
            // An unchanged title, together with unchanged tabs, shows that the refused file was
            // not taken as the current configuration.
            Assert.Equal(title, main.Text);
        }

        [Fact]
        public void HardwareAndValueAddedRoundTripAndBaseProductSetsTheMenuSet()
        {
            HardwareForm hardware = new HardwareForm();
            AttributeValueDGV grid = Find<AttributeValueDGV>(hardware);
            Choose(grid);
            hardware.PackSerialNumber("VL123");
            RoundTrip(hardware, grid);
            // The serial number written before the round trip is read back from the unpacked page.
            Assert.Equal("VL123", hardware.UnpackSerialNumber(16));

            ValueAddedForm valueAdded = new ValueAddedForm();
            AttributeValueDGV valueGrid = Find<AttributeValueDGV>(valueAdded);
            Choose(valueGrid);
            RoundTrip(valueAdded, valueGrid);

            ProfileForm profile = new ProfileForm();
            DataGridView menu = Find<DataGridView>(profile);
            // The first grid row's Tag holds { label, product1, ... }, so the loop starts at 1 and
            // choosing product i must set CfgLocator to LocatorType value i + 2.
            string[] products = (string[])grid.Rows[0].Tag;
            int[] rowCounts = new int[products.Length];
            for (int i = 1; i < products.Length; ++i)
            {
                grid.Rows[0].Cells[1].Value = products[i];
                Assert.Equal((LocatorType)(i + 2), AppScope.Instance().CfgLocator.Value);
                menu.Rows[0].Cells[1].Value = true;
                MenuRoundTrip(profile, menu);
                rowCounts[i] = menu.RowCount;
            }
            // At least the first two products must lead to menus with different row counts.
            Assert.NotEqual(rowCounts[1], rowCounts[2]);
            // Code enabled shows the full menu set; disabled again, the locator's own set comes back.
            grid.Rows[0].Cells[1].Value = products[1];
            CheckBox codeEnable = Find<CheckBox>(profile);
            codeEnable.Checked = true;
            Assert.NotEqual(rowCounts[1], menu.RowCount);
            codeEnable.Checked = false;
            Assert.Equal(rowCounts[1], menu.RowCount);
        }

        [Fact]
        public void FrequenciesRoundTripSortMoveAndCode()
        {
            FrequencyForm form = Frequencies();
            DataGridView grid = Find<DataGridView>(form);
            RoundTrip(form, grid);
            Assert.Equal("33k", form.GetFrequencyName(0));

            // A click on the Frequency header sorts ascending, 33000, 1, 512 becoming 1, 512,
            // 33000, stored as uint.
            Invoke(form, "dataGridView1_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(grid.Columns["Frequency"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Assert.Equal(new object[] { 1u, 512u, 33000u }, form.frequencyTable.Rows.Cast<DataRow>().Select(r => r["Frequency"]));
            grid.Rows[0].Selected = true;
            // Row 0, frequency 1, moves down one place, giving 512, 1, 33000.
            Invoke(form, "btnRowDown_Click", null, EventArgs.Empty);
            Assert.Equal(new object[] { 512u, 1u, 33000u }, form.frequencyTable.Rows.Cast<DataRow>().Select(r => r["Frequency"]));
            Find<ListBox>(form).SelectedIndex = 2;
            Assert.True(grid.Columns["Dutch"].Visible && grid.Columns["English"].Visible && !grid.Columns["German"].Visible);

            string code = Code(form);
            // The 33000 entry's second field must be the uint that BitConverter reads from
            // dataArray at offset 68, printed as eight upper-case hex digits.
            Assert.Contains("{ 33000, 0x" + BitConverter.ToUInt32(form.dataArray, 68).ToString("X8") + ", \"33k\" }", code);
            Assert.Contains("{ 1, ", code);
        }

        [Fact]
        public void FrequencyProfileKeepsTheUsersChoices()
        {
            FrequencyForm frequencies = Frequencies();
            ProfileForm2 profile = new ProfileForm2();
            // Both forms share one DataTable object, so the profile's pack and unpack act directly
            // on the frequency rows.
            profile.frequencyTable = frequencies.frequencyTable;
            frequencies.PackData();
            frequencies.UnpackData();
            profile.ClearPage();
            DataTable table = frequencies.frequencyTable;
            Assert.Equal(true, table.Rows[0]["UserEnabled"]);
            table.Rows[0]["UserEnabled"] = false;
            table.Rows[2]["UserSelected"] = false;
            profile.PackData();
            // Unpacking the frequency tab resets row 0's UserEnabled to true; only the profile's
            // own unpack may bring the user's choices back.
            frequencies.UnpackData();
            Assert.Equal(true, table.Rows[0]["UserEnabled"]);
            profile.UnpackData();
            // Expected after the profile's unpack: row 0 disabled as the user set it, row 1
            // disabled, row 2 enabled but no longer selected.
            Assert.Equal(new[] { false, false, true, false }, new[] { table.Rows[0]["UserEnabled"], table.Rows[1]["UserEnabled"],
                table.Rows[2]["UserEnabled"], table.Rows[2]["UserSelected"] }.Select(Convert.ToBoolean));
        }

        [Fact]
        public void MenuProfileOpensInEveryLanguageAndGeneratesCode()
        {
            AppScope scope = AppScope.Instance();
            int langIndex = scope.langIndex;
            try
            {
                // Every language from 0 to 24 must build the menu profile and survive a round
                // trip; only the last also checks the row header click and the generated code.
                for (scope.langIndex = 0; scope.langIndex < 25; ++scope.langIndex)
                {
                    ProfileForm profile = new ProfileForm();
                    DataGridView menu = Find<DataGridView>(profile);
                    menu.Rows[0].Cells[1].Value = true;
                    menu.Rows[1].Cells[1].Value = true;
                    MenuRoundTrip(profile, menu);
                    if (scope.langIndex == 24)
                    {
                        // A click on row 1's header must make row 2 visible.
                        Invoke(profile, "dataGridView1_RowHeaderMouseClick", menu, new DataGridViewCellMouseEventArgs(-1, 1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                        Assert.True(menu.Rows[2].Visible);
                        string code = Code(profile);
                        // The menu words start at offset 2 and are printed xor'ed with 0xFFFF; the
                        // preset words start at offset 62 and are printed as they are.
                        Assert.Contains("menuData[17] = {" + Words(profile.dataArray, 2, 0xFFFF), code);
                        Assert.Contains("presetData[17] = {" + Words(profile.dataArray, 62, 0), code);
                    }
                }
            }
            finally
            {
                scope.langIndex = langIndex;
            }
        }
    }
}
