/*
 * Composes a 320x240 splash screen from a background colour, an optional picture and formatted
 * text, and sends it to the device. Every UI change calls RenderImage, which redraws into the
 * shared bmpData bitmap in a fixed order (background fill, picture, then RenderText) and
 * invalidates the form. Paint copies bmpData to the form, or shows an empty framed placeholder
 * while validBmpData is false. The text is typed into a rich text box laid over the image area,
 * which a click inside that area shows. Download packs the state into dataArray and hands it to
 * the download popup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BaseLib;

namespace vLocFormsCpp
{
	public partial class StartupForm : CfgTabBase
		{
		public StartupForm()
			{
			InitializeComponent();
			SetMuiUI();

			// 96 DPI is the baseline the designer font was sized for; StartupForm_Load reads this
			// value before replacing it with the screen's DPI.
			dpiX= 96;
			dpiY= 96;

			// The image area, bmpData and the Paint placeholder all share this 320x240 size at the
			// form's origin.
			imageRect= new Rectangle( 0, 0, 320, 240 );
			bmpData= new Bitmap( imageRect.Width, imageRect.Height);
			// 0x30000 bytes (196608) are allocated for the packed screen.
			dataArray= new byte[0x30000];
			// The stock white brush is the starting background; btnBackColor_Click relies on this
			// exact instance to know it must not dispose it.
			backBrush= Brushes.White;

			// textbox setting
			richTextBox1.SelectionAlignment= HorizontalAlignment.Center;
			richTextBox1.BackColor= Color.White;
			}

		protected override void Dispose(bool disposing)
			{
			// base.Dispose sits in finally so it still runs if disposing the components throws.
			try
				{
				if ( disposing && (components != null) )
				    components.Dispose();
				}
			finally
				{
				base.Dispose(disposing);
				}
			}

		#region Form UI

		// -------------------------------------------------------
		protected override void OnPlugged()
			{
			// The designer starts Download disabled; it is usable only between OnPlugged and the
			// next OnUnplugged.
			btnDownload.Enabled= true;
			}
		protected override void OnUnplugged()
			{
			btnDownload.Enabled= false;
			}

		// -------------------------------------------------------
		// Post- any UI change that affects splash image or text display
		protected void RenderImage()
			{
			// pictureBox1 stays hidden; it only holds the loaded Image, which is drawn into
			// bmpData here.
			Image image= pictureBox1.Image;
			Graphics graphics= Graphics.FromImage(bmpData);
			graphics.SetClip(imageRect);
			graphics.FillRectangle( backBrush, imageRect );

			if ( image != null )
			    {
				// With zoom on, the picture is stretched to exactly 320x240, ignoring its aspect
				// ratio.
				if ( checkBoxZoom.Checked )
					graphics.DrawImage( image, imageRect );
				else
					{
					int left= 0;
					int top= 0;
					// Without centering the picture is drawn at the top-left corner. With it, a
					// 200x100 picture gets left 60, top 70, and a 400x300 picture gets -40, -30,
					// so the clip trims 40 and 30 pixels from each side.
					if ( checkBoxCenter.Checked )
						{
						left= (imageRect.Width - image.Width) / 2;
						top= (imageRect.Height - image.Height) / 2;
					    }
					graphics.DrawImage( image, left, top );
					}
				// Until validBmpData is set, Paint draws an empty framed placeholder; ClearPage and
				// UnpackData reset it.
				validBmpData= true;
				}
			graphics.Dispose();
			
			RenderText();

			// Text alone also counts as content, so a text-only screen replaces the placeholder.
			if ( richTextBox1.TextLength > 0 )
				validBmpData= true;

			Invalidate();
            }

		protected void ResizeTextBox( int height )
			{
			// A height of 100 gives a 100-pixel box at top 70, centred in the 240-pixel area; any
			// height of 240 or more gives a full-height box at top 0.
			int textBoxHeight;
			if ( height < imageRect.Height )
				textBoxHeight= height;
			else
				textBoxHeight= imageRect.Height;
			richTextBox1.Height= textBoxHeight;

			int fillerHeight= imageRect.Height - textBoxHeight;
			int top= fillerHeight / 2;
			richTextBox1.Top= imageRect.Top + top;
			}

		// -------------------------------------------------------
		public override void ClearPage()
			{
			// Resets to an empty white page; marking the file dirty is left to the caller.
			pictureBox1.Image= null;
			validBmpData= false;

			richTextBox1.Clear();
			richTextBox1.BackColor= Color.White;
			backBrush= Brushes.White;
			ClearData();
			Invalidate();
            }
		#endregion

		#region Form Events
		// -------------------------------------------------------
		private void btnFileOpen_Click( object sender, EventArgs e )
			{
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = "Image Files (*.jpg;*.bmp;*.gif)|*.jpg;*.bmp;*.gif|All Files (*.*)|*.*";
			if ( fileDialog.ShowDialog() == DialogResult.OK )
				{
				// The dirty flag is set only after a successful load; on failure a warning is
				// shown, and RenderImage runs in both cases.
				try
					{
					pictureBox1.Load( fileDialog.FileName );
					AppScope.Instance().FileDirty = true;
					}
				// Under Mono PictureBox.Load goes through Image.FromFile, which reports a file that is no
				// picture as OutOfMemoryException.
				catch ( Exception ex ) when ( ex is ArgumentException || ex is OutOfMemoryException )
					{
					MessageBox.Show(
						AppScope.Instance().GetStringText(
							AppScope.Instance().langId, 1146 ),
						AppScope.Instance().GetStringText(
							AppScope.Instance().langId, 1145 ),
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
					}
				RenderImage();
				}
			fileDialog.Dispose();
			}
		
		// -------------------------------------------------------
		private void btnDownload_Click( object sender, EventArgs e )
			{
			DownloadPopup popup= DownloadPopup.Instance();

			// ClearData runs before PackData so the array holds only what this pack writes; the
			// array is handed to the popup before its dialog opens.
			ClearData();
			PackData();

			popup.Download( dataArray, DOWNLOAD_TARGET.SplashScreen );
			popup.ShowDialog();
			}
		
		// -------------------------------------------------------
		private void StartupForm_Paint( object sender, PaintEventArgs e )
			{
			Graphics graphics= e.Graphics;

			if ( validBmpData )
				{
				graphics.DrawImage( bmpData, 0, 0 );
				}
			else
				{
				graphics.FillRectangle(
					System.Drawing.Brushes.White, 0, 0, 320, 240 );
				// The outline ends at 319x239 so its right and bottom edges fall inside the
				// 320x240 area.
				graphics.DrawRectangle( Pens.Black, 0, 0, 319, 239 );
			    }
			}

		// -------------------------------------------------------
		private void btnClear_Click( object sender, EventArgs e )
			{
			ClearPage();
			AppScope.Instance().FileDirty= true;
            }

		// -------------------------------------------------------
		private void checkBoxZoom_CheckedChanged( object sender, EventArgs e )
			{
			// Centering only applies to an unscaled picture, so it is greyed out while zoom is on.
			checkBoxCenter.Enabled= !checkBoxZoom.Checked;
			RenderImage();
			}

		// -------------------------------------------------------
		private void checkBoxCenter_CheckedChanged( object sender, EventArgs e )
			{
			RenderImage();
            }

		// -------------------------------------------------------
		private void btnBackColor_Click( object sender, EventArgs e )
			{
			// The dialog opens on the text box colour, which is kept equal to the background brush
			// colour.
			colorDialog1.Color= richTextBox1.BackColor;

			if ( colorDialog1.ShowDialog() == DialogResult.OK )
				{
				Color newColor= colorDialog1.Color;
 				// The text box takes the same colour, so the typing area matches the rendered
 				// background. The earlier colour's brush is released; the stock white one is shared.
				if ( backBrush != Brushes.White )
					backBrush.Dispose();
 				backBrush= new SolidBrush( newColor );
                richTextBox1.BackColor= colorDialog1.Color;

				RenderImage();
				AppScope.Instance().FileDirty= true;
				}
			}
		//textbox		
		private void richTextBox1_TextChanged( object sender, EventArgs e )
			{
			// Each keystroke re-renders the whole image and marks the file dirty.
			RenderImage();
			AppScope.Instance().FileDirty= true;
            }

		/// <summary>
		/// Showing the box puts the editor over the image and focuses it; hiding it re-renders so
		/// the image reflects the final text.
		/// </summary>
		private void ActivateTextEntry( bool activate )
			{
			if ( activate )
				{
				richTextBox1.Visible= true;
				richTextBox1.Focus();
				}
			else
				{
				richTextBox1.Visible= false;
				RenderImage();
				}
			}

		private void btnInsertText_Click( object sender, EventArgs e )
			{
			ActivateTextEntry(!richTextBox1.Visible);
			}

		private void richTextBox1_Leave( object sender, EventArgs e )
			{
			// Moving focus to the Font button keeps the editor open, so the font dialog can act on
			// the current selection; btnFont_Click then returns focus to it.
			if ( !btnFont.Focused )
 				ActivateTextEntry( false );
			}

		private void StartupForm_MouseClick( object sender, MouseEventArgs e )
			{
			// A click inside the image area opens the editor, and a click anywhere else on the
			// form closes it.
			ActivateTextEntry( imageRect.Contains( e.Location ) );
			}

		// -------------------------------------------------------
		private void btnFont_Click( object sender, EventArgs e )
			{
			// The dialog starts on the selection's font, and only OK applies the chosen font to
			// the selection.
			fontDialog1.Font= richTextBox1.SelectionFont;
			if ( fontDialog1.ShowDialog() == DialogResult.OK )
				{
				richTextBox1.SelectionFont= fontDialog1.Font;
				RenderImage();
				}
			if ( richTextBox1.Visible )
				richTextBox1.Focus();
			}

		// -------------------------------------------------------
		private void StartupForm_Load(object sender, EventArgs e)
			{
			Graphics g= CreateGraphics();
            // Rescales the designer font so text keeps the pixel size it has at 96 DPI: on a 120
            // DPI screen 13.8 pt becomes 13.8*96/120 = 11.04 pt, both about 18.4 pixels. This
            // needs the baseline dpiX, so it runs before dpiX is overwritten below.
            double dblSize= (double)richTextBox1.Font.Size * dpiX;
			float fltSize= (float)(dblSize / g.DpiX);
			richTextBox1.Font= new Font(richTextBox1.Font.FontFamily, fltSize );
			richTextBox1.SelectionFont= richTextBox1.Font;
			dpiX= (int)g.DpiX;
			dpiY= (int)g.DpiY;
			g.Dispose();
            }
		#endregion

		#region Multilingual
		// -------------------------------------------------------
		public void SetMuiUI()
			{
			SuspendLayout();
			// Captions come from the string table for the current language, replacing the
			// designer's English texts.
			int langId= AppScope.Instance().langId;
			btnFileOpen.Text= AppScope.Instance().GetStringText( langId, 1054 );
			btnDownload.Text= AppScope.Instance().GetStringText( langId, 1006 );
			btnClear.Text= AppScope.Instance().GetStringText( langId, 1069 );
			checkBoxZoom.Text= AppScope.Instance().GetStringText( langId, 1140 );
			checkBoxCenter.Text= AppScope.Instance().GetStringText( langId, 1141 );
			btnBackColor.Text= AppScope.Instance().GetStringText( langId, 1142 );
			btnFont.Text= AppScope.Instance().GetStringText( langId, 1143 );
			Text= AppScope.Instance().GetStringText( langId, 1144 );
			ResumeLayout( false );
			PerformLayout();
			}
		#endregion
		}
	}
