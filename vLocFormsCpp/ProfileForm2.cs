using System;
using System.Data;

namespace vLocFormsCpp
{
	/// <summary>
	/// The packed frequency profile is one byte per row of the frequency table that has a frequency
	/// (the rows FrequencyForm packs), in row order: bit 0 UserEnabled, bit 1 UserSelected. 0xFF,
	/// as in erased flash, keeps the row's choices as the frequency table gave them.
	/// </summary>
	public partial class ProfileForm2
		{
		public override void PackData()
			{
			dataGridView1.EndEdit();
			ClearData();
			int i = 0;
			foreach ( DataRowView row in frequencyTable.DefaultView )
				if ( !row.Row.IsNull( "Frequency" ) )
					dataArray[i++] = (byte)( ( GetCheckBoxData( row, "UserEnabled" ) ? 1 : 0 ) | ( GetCheckBoxData( row, "UserSelected" ) ? 2 : 0 ) );
			}

		public override void UnpackData()
			{
			dataGridView1.CancelEdit();
			for ( int i = 0; i < frequencyTable.Rows.Count && dataArray[i] != 0xFF; ++i )
				{
				frequencyTable.Rows[i]["UserEnabled"] = ( dataArray[i] & 1 ) != 0;
				frequencyTable.Rows[i]["UserSelected"] = ( dataArray[i] & 2 ) != 0;
				}
			dataLoaded = true;
			}
		}
	}
