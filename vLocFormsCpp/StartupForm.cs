using System;
using System.Drawing;

namespace vLocFormsCpp
{
	public partial class StartupForm
		{
		// HorizontalAlignment (Left, Right, Center) as StringAlignment.
		private static readonly StringAlignment[] textAlignments=
			{ StringAlignment.Near, StringAlignment.Far, StringAlignment.Center };

		// dataArray holds the 320x240 screen row by row from byte 0, one RGB565 pixel in two bytes,
		// low byte first (0xFFFF, erased flash, is white); the bytes past 0x25800 are not used.
		public override void PackData()
			{
			int i= 0;
			for ( int y= 0; y < imageRect.Height; y++ )
				for ( int x= 0; x < imageRect.Width; x++ )
					{
					// Paint shows an empty white screen until something is rendered.
					Color color= validBmpData ? bmpData.GetPixel( x, y ) : Color.White;
					int pixel= (color.R >> 3) << 11 | (color.G >> 2) << 5 | color.B >> 3;
					dataArray[i++]= (byte)pixel;
					dataArray[i++]= (byte)(pixel >> 8);
					}
			}

		public override void UnpackData()
			{
			validBmpData= false;
			int i= 0;
			for ( int y= 0; y < imageRect.Height; y++ )
				for ( int x= 0; x < imageRect.Width; x++ )
					{
					int pixel= dataArray[i++] | dataArray[i++] << 8;
					int r= pixel >> 11, g= pixel >> 5 & 0x3F, b= pixel & 0x1F;
					bmpData.SetPixel( x, y, Color.FromArgb( r << 3 | r >> 2, g << 2 | g >> 4, b << 3 | b >> 2 ) );
					validBmpData|= pixel != 0xFFFF;
					}
			// The unpacked screen, text included, becomes the picture; an all-white (erased) one is
			// the empty screen.
			pictureBox1.Image= validBmpData ? new Bitmap( bmpData ) : null;
			richTextBox1.Clear();
			Invalidate();
			}

		protected void RenderText()
			{
			Graphics graphics= Graphics.FromImage( bmpData );
			graphics.SetClip( imageRect );
			int selectionStart= richTextBox1.SelectionStart;
			int selectionLength= richTextBox1.SelectionLength;

			// Each line takes the font, colour and alignment of its first character; an empty box
			// keeps the height of one line for typing.
			string[] lines= richTextBox1.TextLength > 0 ? richTextBox1.Lines : new string[] { "" };
			Font[] fonts= new Font[lines.Length];
			Brush[] brushes= new Brush[lines.Length];
			StringFormat[] formats= new StringFormat[lines.Length];
			float[] heights= new float[lines.Length];
			float height= 0;
			int index= 0;
			for ( int i= 0; i < lines.Length; i++ )
				{
				richTextBox1.Select( index, lines[i].Length > 0 ? 1 : 0 );
				fonts[i]= richTextBox1.SelectionFont;
				brushes[i]= new SolidBrush( richTextBox1.SelectionColor );
				formats[i]= new StringFormat();
				formats[i].Alignment= textAlignments[(int)richTextBox1.SelectionAlignment];
				heights[i]= lines[i].Length > 0
					? graphics.MeasureString( lines[i], fonts[i], imageRect.Width, formats[i] ).Height
					: fonts[i].GetHeight( graphics );
				height+= heights[i];
				index+= lines[i].Length + 1;
				}
			richTextBox1.Select( selectionStart, selectionLength );

			ResizeTextBox( (int)Math.Ceiling( height ) );
			float top= richTextBox1.Top;
			for ( int i= 0; i < lines.Length; i++ )
				{
				graphics.DrawString( lines[i], fonts[i], brushes[i],
					new RectangleF( imageRect.Left, top, imageRect.Width, heights[i] ), formats[i] );
				top+= heights[i];
				brushes[i].Dispose();
				formats[i].Dispose();
				}
			graphics.Dispose();
			}
		}
	}
