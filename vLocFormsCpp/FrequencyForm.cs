using System;
using System.Data;
using System.IO;
using System.Text;

namespace vLocFormsCpp
{
  /// <summary>
  /// The packed frequency table is one 32-byte entry per row, in row order: the value (UInt32),
  /// the status word (UInt32, bits as UnpackFreqItem reads them), both low byte first, then the
  /// display name (the English column) in ASCII, zero-terminated, in 24 bytes. An entry whose
  /// value is 0xFFFFFFFF, as in erased flash, ends the table. A row still without a frequency is
  /// left out.
  /// </summary>
  public partial class FrequencyForm
  {
    private const Int32 FreqItemSize = 32;

    public override void PackData() {
      dataGridView1.EndEdit();
      ClearData();
      UInt32[] toneModes = new UInt32[3] { 0, 1, 5 };
      Int32 offset = 0;
      foreach (DataRow row in frequencyTable.Rows) {
        if (row.IsNull("Frequency"))
          continue;
        // A chosen passive mode stands for its tone value, as UnpackFreqItem reads it back.
        Int32 toneMode = PassiveMode.Items.IndexOf(row["PassiveMode"]);
        UInt32 value = toneMode > 0 ? toneModes[toneMode - 1] : Convert.ToUInt32(row["Frequency"]);
        // The active-low flags and the bandwidth are built inverted; a blank bandwidth packs as 15.
        Int32 bw = Bandwidth.Items.IndexOf(row["Bandwidth"]) - 1;
        UInt32 inverted = (UInt32)((bw < 0 ? 0xF : bw) << 4);
        if (GetCheckBoxData(row, "SD1")) inverted |= 0x2;
        if (GetCheckBoxData(row, "SD2")) inverted |= 0x4;
        if (GetCheckBoxData(row, "SignalSelect")) inverted |= 0x100;
        if (GetCheckBoxData(row, "FaultFind8K")) inverted |= 0x200;
        if (GetCheckBoxData(row, "FaultFind")) inverted |= 0x400;
        if (GetCheckBoxData(row, "MilliHertz")) inverted |= 0x800;
        if (GetCheckBoxData(row, "LoTrack")) inverted |= 0x8;
        UInt32 status = ~inverted & 0x7FFFFFFE;
        if (GetCheckBoxData(row, "Enabled")) status |= 0x80000000;
        if (GetCheckBoxData(row, "Selected")) status |= 0x1;

        BitConverter.GetBytes(value).CopyTo(dataArray, offset);
        BitConverter.GetBytes(status).CopyTo(dataArray, offset + 4);
        Byte[] name = Encoding.ASCII.GetBytes(row["EN"] as String ?? "");
        Int32 length = Math.Min(name.Length, FreqItemSize - 9);
        Array.Copy(name, 0, dataArray, offset + 8, length);
        dataArray[offset + 8 + length] = 0;
        offset += FreqItemSize;
      }
    }

    public override void UnpackData() {
      dataGridView1.CancelEdit();
      Refill(() => {
        frequencyTable.Rows.Clear();
        for (Int32 offset = 0; IsFreqItem(offset); offset += FreqItemSize)
          UnpackFreqItem(BitConverter.ToUInt32(dataArray, offset), BitConverter.ToUInt32(dataArray, offset + 4), GetItemName(offset));
      });
      dataLoaded = true;
    }

    /// <summary>
    /// Mono's grid does not follow the table's rows being cleared, removed or inserted: it adds a
    /// row of its own when the emptied table gets its first row, and puts an inserted row last.
    /// The grid is unbound while fill changes the rows, then bound again and its rows coloured.
    /// </summary>
    private void Refill(Action fill) {
      dataGridView1.DataSource = null;
      fill();
      dataGridView1.DataSource = frequencyTable;
      FrequencyForm_VisibleChanged(null, null);
    }

    private Boolean IsFreqItem(Int32 offset) {
      return offset < dataArray.Length && BitConverter.ToUInt32(dataArray, offset) != 0xFFFFFFFF;
    }

    private String GetItemName(Int32 offset) {
      String name = Encoding.ASCII.GetString(dataArray, offset + 8, FreqItemSize - 8);
      return name.Substring(0, name.IndexOf('\0'));
    }

    /// <summary>
    /// Writes the packed table as a C array of { value, status, name } entries.
    /// </summary>
    protected void GenerateCode(StreamWriter stream) {
      PackData();
      stream.WriteLine("const struct {{ unsigned long value, status; char name[{0}]; }} freqTable[] = {{", FreqItemSize - 8);
      for (Int32 offset = 0; IsFreqItem(offset); offset += FreqItemSize)
        stream.WriteLine("  {{ {0}, 0x{1:X8}, \"{2}\" }},", BitConverter.ToUInt32(dataArray, offset),
          BitConverter.ToUInt32(dataArray, offset + 4), GetItemName(offset));
      stream.WriteLine("};");
    }
  }
}
