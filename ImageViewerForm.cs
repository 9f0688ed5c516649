using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Data;

public sealed class ImageViewerForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.MenuItem pageProcessorMenuItem;
	private System.Windows.Forms.MenuItem deviceConnectionMenuItem;
	private System.Windows.Forms.MenuItem processorMenuItem;
	private System.Windows.Forms.MenuItem downloadMenuItem;
	private System.Windows.Forms.MainMenu mainMenu;
	private System.Windows.Forms.Button captureButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button transferButton;
	private System.Windows.Forms.Button saveButton;
	private System.Windows.Forms.MenuItem captureMenuItem;
	private System.Windows.Forms.MenuItem saveMenuItem;
	private System.Windows.Forms.MenuItem transferMenuItem;
	private System.Windows.Forms.MenuItem printMenuItem;
	public System.Windows.Forms.Timer refreshTimer;
	private System.Windows.Forms.PictureBox pictureBox;
	private System.Windows.Forms.MenuItem coreDllMenuItem;
	private int paintedHeight=500;
	private int paintedWidth=500;
	
	private ImageHeader imageHeader;
	private Rectangle imageRect;
	private IntPtr dibHandle;
	private IntPtr dibPointer;
	private IntPtr bitsPointer;

	[DllImport("gdi32.dll", EntryPoint = "SetDIBitsToDevice", ExactSpelling = true)] internal static extern int SetDIBitsToDevice(IntPtr hdc, int xDest, int yDest, int width, int height, int xSrc, int ySrc, int startScan, int scanLines, IntPtr bits, IntPtr bitmapInfo, int colorUse);
	[DllImport("kernel32.dll", EntryPoint = "GlobalLock", ExactSpelling = true)] internal static extern IntPtr GlobalLock(IntPtr handle);
	[DllImport("kernel32.dll", EntryPoint = "GlobalFree", ExactSpelling = true)] internal static extern IntPtr GlobalFree(IntPtr handle);
	[DllImport("kernel32.dll", EntryPoint = "OutputDebugString", CharSet = System.Runtime.InteropServices.CharSet.Auto)] public static extern void OutputDebugString(string message);
	[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")] private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);
	[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")] private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string filePath);
	[DllImport("gdiplus.dll", EntryPoint = "GdipCreateBitmapFromGdiDib", ExactSpelling = true)] internal static extern int GdipCreateBitmapFromGdiDib(IntPtr bitmapInfo, IntPtr bits, ref IntPtr bitmap);

	private void InitializeComponent()
	{
		this.components=new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerForm));
		this.coreDllMenuItem=new System.Windows.Forms.MenuItem();
		this.downloadMenuItem=new System.Windows.Forms.MenuItem();
		this.deviceConnectionMenuItem=new System.Windows.Forms.MenuItem();
		this.pageProcessorMenuItem=new System.Windows.Forms.MenuItem();
		this.mainMenu=new System.Windows.Forms.MainMenu(this.components);
		this.processorMenuItem=new System.Windows.Forms.MenuItem();
		this.captureMenuItem=new System.Windows.Forms.MenuItem();
		this.saveMenuItem=new System.Windows.Forms.MenuItem();
		this.transferMenuItem=new System.Windows.Forms.MenuItem();
		this.printMenuItem=new System.Windows.Forms.MenuItem();
		this.captureButton=new System.Windows.Forms.Button();
		this.cancelButton=new System.Windows.Forms.Button();
		this.transferButton=new System.Windows.Forms.Button();
		this.saveButton=new System.Windows.Forms.Button();
		this.refreshTimer=new System.Windows.Forms.Timer(this.components);
		this.pictureBox=new System.Windows.Forms.PictureBox();
		((System.ComponentModel.ISupportInitialize)this.pictureBox).BeginInit();
		this.SuspendLayout();
		// 
		// MenuItem4
		// 
		this.coreDllMenuItem.Index=3;
		this.coreDllMenuItem.MergeOrder=4;
		this.coreDllMenuItem.MergeType=System.Windows.Forms.MenuMerge.MergeItems;
		this.coreDllMenuItem.Text="&فارسی کردن dll هسته";
		this.coreDllMenuItem.Click+=new System.EventHandler(ExportImage_Click);
		// 
		// MenuItem6
		// 
		this.downloadMenuItem.Index=1;
		this.downloadMenuItem.MergeOrder=2;
		this.downloadMenuItem.MergeType=System.Windows.Forms.MenuMerge.MergeItems;
		this.downloadMenuItem.Text="&دانلود dll حافظه";
		this.downloadMenuItem.Click+=new System.EventHandler(DownloadMenuItem_Click);
		// 
		// MenuItem3
		// 
		this.deviceConnectionMenuItem.Index=0;
		this.deviceConnectionMenuItem.MergeOrder=1;
		this.deviceConnectionMenuItem.MergeType=System.Windows.Forms.MenuMerge.MergeItems;
		this.deviceConnectionMenuItem.Text="&ارتباط با دستگاه پردازشگر";
		this.deviceConnectionMenuItem.Click+=new System.EventHandler(this.DeviceConnectionMenuItem_Click);
		// 
		// MenuItem5
		// 
		this.pageProcessorMenuItem.Index=2;
		this.pageProcessorMenuItem.MergeOrder=3;
		this.pageProcessorMenuItem.MergeType=System.Windows.Forms.MenuMerge.MergeItems;
		this.pageProcessorMenuItem.Text="&پردازشگر صفحات";
		this.pageProcessorMenuItem.Click+=new System.EventHandler(this.PageProcessorMenuItem_Click);
		// 
		// MainMenu1
		// 
		this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.processorMenuItem,
        this.captureMenuItem});
		// 
		// MenuItem1
		// 
		this.processorMenuItem.Index=0;
		this.processorMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.deviceConnectionMenuItem,
        this.downloadMenuItem,
        this.pageProcessorMenuItem,
        this.coreDllMenuItem});
		this.processorMenuItem.MergeType=System.Windows.Forms.MenuMerge.MergeItems;
		this.processorMenuItem.Text="&پردازشگر";
		// 
		// MenuItem2
		// 
		this.captureMenuItem.Index=1;
		this.captureMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.saveMenuItem,
        this.transferMenuItem,
        this.printMenuItem});
		this.captureMenuItem.Text="&عکسبرداری";
		// 
		// MenuItem7
		// 
		this.saveMenuItem.Index=0;
		this.saveMenuItem.Text="&حفظ";
		this.saveMenuItem.Click+=new System.EventHandler(SaveMenuItem_Click);
		// 
		// MenuItem8
		// 
		this.transferMenuItem.Index=1;
		this.transferMenuItem.Text="&انتقاش به انبار کارتها";
		this.transferMenuItem.Click+=new System.EventHandler(TransferButton_Click);
		// 
		// MenuItem10
		// 
		this.printMenuItem.Index=2;
		this.printMenuItem.Text="&چاپ";
		this.printMenuItem.Click+=new System.EventHandler(PrintMenuItem_Click);
		// 
		// Button1
		// 
		this.captureButton.BackColor=System.Drawing.Color.Chartreuse;
		this.captureButton.Location=new System.Drawing.Point(12, 91);
		this.captureButton.Name="عکسبرداری";
		this.captureButton.Size=new System.Drawing.Size(155, 45);
		this.captureButton.TabIndex=0;
		this.captureButton.Text="عکسبرداری";
		this.captureButton.UseVisualStyleBackColor=false;
		this.captureButton.Click+=new System.EventHandler(CaptureButton_Click);
		// 
		// Button2
		// 
		this.cancelButton.BackColor=System.Drawing.Color.Salmon;
		this.cancelButton.Location=new System.Drawing.Point(12, 60);
		this.cancelButton.Name="انصراف";
		this.cancelButton.Size=new System.Drawing.Size(155, 25);
		this.cancelButton.TabIndex=1;
		this.cancelButton.Text="&پردازشگر صفحات";
		this.cancelButton.UseVisualStyleBackColor=false;
		this.cancelButton.Click+=new System.EventHandler(CancelButton_Click);
		// 
		// Button3
		// 
		this.transferButton.BackColor=System.Drawing.Color.LightSkyBlue;
		this.transferButton.Location=new System.Drawing.Point(12, 142);
		this.transferButton.Name="انتقال به انبار کارتها";
		this.transferButton.Size=new System.Drawing.Size(155, 45);
		this.transferButton.TabIndex=3;
		this.transferButton.Text="انتقال به انبار کارتها";
		this.transferButton.UseVisualStyleBackColor=false;
		this.transferButton.Click+=new System.EventHandler(TransferButton_Click);
		// 
		// Button4
		// 
		this.saveButton.BackColor=System.Drawing.Color.DarkSeaGreen;
		this.saveButton.Location=new System.Drawing.Point(12, 193);
		this.saveButton.Name="حفظ";
		this.saveButton.Size=new System.Drawing.Size(155, 45);
		this.saveButton.TabIndex=4;
		this.saveButton.Text="حفظ";
		this.saveButton.UseVisualStyleBackColor=false;
		this.saveButton.Click+=new System.EventHandler(SaveButton_Click);
		// 
		// Timer1
		// 
		this.refreshTimer.Interval=1000;
		// 
		// PictureBox1
		// 
		this.pictureBox.Location=new System.Drawing.Point(13, 244);
		this.pictureBox.Name="PictureBox1";
		this.pictureBox.Size=new System.Drawing.Size(154, 50);
		this.pictureBox.SizeMode=System.Windows.Forms.PictureBoxSizeMode.AutoSize;
		this.pictureBox.TabIndex=6;
		this.pictureBox.TabStop=false;
		this.pictureBox.Visible=false;
		// 
		// ImagXpressWindow1
		// 
		this.AutoScroll=true;
		this.AutoScrollMinSize=new System.Drawing.Size(256, 256);
		this.BackColor=System.Drawing.Color.Black;
		this.ClientSize=new System.Drawing.Size(944, 411);
		this.Controls.Add(this.pictureBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.transferButton);
		this.Controls.Add(this.saveButton);
		this.Controls.Add(this.captureButton);
		this.Icon=((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Menu=this.mainMenu;
		this.MinimumSize=new System.Drawing.Size(80, 80);
		this.Name="ImagXpressWindow1";
		this.Opacity=0;
		this.ShowInTaskbar=false;
		this.StartPosition=System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text="دوربين";
		this.WindowState=System.Windows.Forms.FormWindowState.Maximized;
		((System.ComponentModel.ISupportInitialize)this.pictureBox).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing)
		{
			// The handle was given to this form in the constructor. Zeroing it after GlobalFree
			// keeps a second Dispose from freeing it again.
			if(!dibHandle.Equals(IntPtr.Zero))
			{
				GlobalFree(dibHandle);
				dibHandle = IntPtr.Zero;
			}
			pictureBox.Image?.Dispose();

			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The form takes over hDIB. It is locked here, and its pixel pointer is computed once and kept
	/// for painting and export. Dispose frees it, so the caller must not free it as well.
	/// </summary>
	public ImageViewerForm(IntPtr hDIB)
	{
		try
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Painting goes straight to the device context through SetDIBitsToDevice, so double
			// buffering is off. The Opaque and AllPaintingInWmPaint styles leave all drawing to
			// OnPaint.
			SetStyle(ControlStyles.DoubleBuffer, false);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.Opaque, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint, true);

			imageRect = new Rectangle(0, 0, 0, 0);
			dibHandle = hDIB;
			// dibPointer and bitsPointer point into this locked block. They stay valid only until
			// Dispose calls GlobalFree.
			dibPointer = GlobalLock(dibHandle);
			bitsPointer = ComputeBitsPointer(dibPointer);
			// This comes after ComputeBitsPointer because imageRect is still 0 × 0 until that call
			// fills it.
			AutoScrollMinSize = new Size(imageRect.Width, imageRect.Height);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		try
		{
			var rcPaint = e.ClipRectangle;

			Point pt = AutoScrollPosition;
			// Shift the clip area by the scroll offset so it is in image coordinates.
			// AutoScrollPosition is zero or negative, so subtracting it moves the rectangle right
			// and down.
			Rectangle map = rcPaint;
			map.X -= pt.X;
			map.Y -= pt.Y;

			using (var blackBrush = new SolidBrush(Color.Black))
			{
				// With OnPaintBackground empty and the Opaque style set, nothing else erases the
				// window. Any part of the clip area to the right of or below the image has to be
				// painted black here, or old pixels stay on screen.
				if (map.Right > imageRect.Width)
				{
					Rectangle rectUpdate = rcPaint;
					// dx is how far the image still reaches into the clip area. Only the part past
					// the image edge is filled, so the image is not painted over.
					int dx = imageRect.Width - map.X;

					if (dx > 0)
					{
						rectUpdate.X = rectUpdate.X + dx;
						rectUpdate.Width = rectUpdate.Width - dx;
					}

					e.Graphics.FillRectangle(blackBrush, rectUpdate);
				}

				if (map.Bottom > imageRect.Height)
				{
					Rectangle rectUpdate = rcPaint;
					int dy = imageRect.Height - map.Y;

					if (dy > 0)
					{
						rectUpdate.Y = rectUpdate.Y + dy;
						rectUpdate.Height = rectUpdate.Height - dy;
					}

					e.Graphics.FillRectangle(blackBrush, rectUpdate);
				}
			}

			// After the intersection, map holds only the part of the image that is both visible
			// and dirty. When it is empty, only the black fill above is drawn.
			map.Intersect(imageRect);
			if (!map.IsEmpty)
			{
				// src_y is measured from the last stored row, not from the top of the visible
				// area.
				int src_y = imageRect.Height - map.Bottom;
				var ihdc = e.Graphics.GetHdc();
				// The bitmap rows are stored bottom-up, so the source row counts from the bottom:
				// with an image height of 400 and map.Bottom of 150, copying starts at source row
				// 250. All imageRect.Height scan lines are handed over and the clip selects the
				// visible part.
				SetDIBitsToDevice(ihdc, rcPaint.X, rcPaint.Y, map.Width, map.Height, map.X, src_y, 0, imageRect.Height, bitsPointer, dibPointer, 0);
				e.Graphics.ReleaseHdc(ihdc);
			}

			paintedWidth = map.Width;
			paintedHeight = map.Height;
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	/// <summary>
	/// Left empty so the window is not erased before OnPaint. This prevents flicker, and OnPaint
	/// covers every pixel itself.
	/// </summary>
	protected override void OnPaintBackground(PaintEventArgs e) { }


	protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
	{
		try
		{
			// The menu is emptied before the base close logic runs.
			Menu.MenuItems.Clear();
			base.OnClosing(e);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void PageProcessorMenuItem_Click(object sender, System.EventArgs e)
	{
		try
		{
			Close();
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void DeviceConnectionMenuItem_Click(object sender, System.EventArgs e)
	{
		try
		{
			SettingsDialog settingsDialog = new SettingsDialog(imageHeader);
			settingsDialog.ShowDialog(this);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void DownloadMenuItem_Click(object sender, System.EventArgs e)
	{
		try
		{
			ImageActions.SaveAs(Text, dibPointer, bitsPointer);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	/// <summary>
	/// Reads the header at hDIB into imageHeader and sets imageRect as a side effect. The
	/// constructor depends on both before it sets AutoScrollMinSize. On failure it logs and returns
	/// IntPtr.Zero.
	/// </summary>
	protected IntPtr ComputeBitsPointer(IntPtr hDIB)
	{
		IntPtr returnValue=IntPtr.Zero;
		
		try
		{
			imageHeader = new ImageHeader();
			Marshal.PtrToStructure(hDIB, imageHeader);
			imageRect.X = imageRect.Y = 0;
			imageRect.Width = imageHeader.biWidth;
			imageRect.Height = imageHeader.biHeight;


			if(imageHeader.biSizeImage == 0)
			{
				// When this header value is zero, a size is computed from the values copied into
				// imageRect, with rows rounded up to a multiple of 32 bits. For example, 100 × 24
				// gives (2400 + 31) & ~31 = 2400 bits, which is 300 bytes per row, times the row
				// count.
				imageHeader.biSizeImage = (((imageHeader.biWidth * imageHeader.biBitCount + 31) & ~31) >> 3)* imageHeader.biHeight;
			}

			int colorCount = imageHeader.biClrUsed;
			// A zero in this header value with 8 or fewer in biBitCount means the full table of
			// 1 << biBitCount entries. For example, biBitCount = 8 gives 256.
			if((colorCount == 0) && (imageHeader.biBitCount <= 8))
			{
				colorCount = 1 << imageHeader.biBitCount;
			}

			// The pixel bits start after the header (biSize bytes) and the table entries (4 bytes
			// each). Adding them to the locked pointer gives the bits address passed to
			// SetDIBitsToDevice.
			returnValue = hDIB + colorCount * 4 + imageHeader.biSize;
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
			returnValue=System.IntPtr.Zero;
		}
		return returnValue;
	}

	private void CaptureButton_Click(object sender, System.EventArgs e)
	{
		try
		{
			// The picture box is loaded from the file path returned for the current image, so
			// InsertImage has an Image to encode. The form closes only if no exception is thrown
			// before Close.
			pictureBox.Image = System.Drawing.Image.FromFile(ImagePathResolver.WriteTempBitmap(Text, dibPointer, bitsPointer));
			InsertImage();

			Close();
		}
		catch(Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void CancelButton_Click(object sender, System.EventArgs e)
	{
		try
		{
			Close();
        }
        catch (Exception ss)
        {
            ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
	}

	/// <summary>
	/// Reads three values from the INI file, then inserts the picture box image as JPEG bytes, the
	/// first value, the second value (as NVarChar, up to 20 characters), the third value as an Int,
	/// and the current time.
	/// </summary>
	private void InsertImage()
	{
		try
		{

			StringBuilder section1 = new StringBuilder(256);
			GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section1, string.Empty, section1, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
			StringBuilder section2 = new StringBuilder(256);
			GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section2, string.Empty, section2, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
			StringBuilder section3 = new StringBuilder(256);
			GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section3, string.Empty, section3, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);

			using SqlConnection SqlConnection1 = new SqlConnection(ConnectionSettings.GetConnectionString());
			SqlConnection1.Open();
            using SqlCommand SqlCommand1 = new SqlCommand($"INSERT INTO {CardStoreNames.Table}({CardStoreNames.PictureColumn},{CardStoreNames.CardColumn},[{CardStoreNames.Section2Column}],[{CardStoreNames.Section2Column}_{CardStoreNames.Section3Suffix}],[{CardStoreNames.Section2Column}_{CardStoreNames.TimeSuffix}]) VALUES(@{CardStoreNames.PictureColumn},@{CardStoreNames.CardColumn},@{CardStoreNames.Section2Column},@{CardStoreNames.Section3Suffix},@{CardStoreNames.TimeSuffix})", SqlConnection1);
			Image pictureImage = pictureBox.Image;
            MemoryStream pictureStream = new MemoryStream();
			pictureImage.Save(pictureStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            SqlCommand1.Parameters.AddWithValue(CardStoreNames.PictureColumn, pictureStream.ToArray());
            SqlCommand1.Parameters.AddWithValue(CardStoreNames.CardColumn, section1.ToString());
            SqlCommand1.Parameters.Add(CardStoreNames.Section2Column, SqlDbType.NVarChar, 20);
            SqlCommand1.Parameters[CardStoreNames.Section2Column].Value = section2.ToString();
            SqlCommand1.Parameters.Add(CardStoreNames.Section3Suffix, SqlDbType.Int);
            // The INI text is given to an Int parameter, so text that is not a number makes
            // ExecuteNonQuery throw. The error lands in the catch and is logged.
            SqlCommand1.Parameters[CardStoreNames.Section3Suffix].Value = section3.ToString();
            SqlCommand1.Parameters.Add(CardStoreNames.TimeSuffix, SqlDbType.DateTime);
            SqlCommand1.Parameters[CardStoreNames.TimeSuffix].Value = System.DateTime.Now;
			// The row is written only when the second INI value is non-empty. Otherwise the user
			// is prompted and nothing is stored, but the connection is still opened and closed.
			if (section2.ToString()!=string.Empty)
            {
				SqlCommand1.ExecuteNonQuery();
            }
            else
            {
                MessageBox.Show("First fill GUID AND ", "Cmy", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
			SqlConnection1.Close();
			SqlCommand1.Dispose();
		}
		catch (System.Exception ss)
		{
            ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	/// <summary>
	/// Stores the JPEG bytes of the picture box image in the existing row whose security_xq3 is the
	/// first INI value. The column name comes from the second INI value, with ']' doubled so it
	/// stays inside the brackets.
	/// </summary>
	private void UpdateImage()
	{
		try
		{
			StringBuilder section1 = new StringBuilder(256);
			GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section1, string.Empty, section1, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
			StringBuilder section2 = new StringBuilder(256);
			GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section2, string.Empty, section2, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
			StringBuilder section3 = new StringBuilder(256);
			GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section3, string.Empty, section3, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
            using SqlConnection SqlConnection1 = new SqlConnection(ConnectionSettings.GetConnectionString());

            SqlConnection1.Open();
            string commandText = $"UPDATE {CardStoreNames.Table} SET [" + section2.ToString().Replace("]", "]]") + "]" + $"= @{CardStoreNames.PictureColumn} WHERE [{CardStoreNames.CardColumn}] = @{CardStoreNames.CardColumn}";
            using SqlCommand SqlCommand1 = new SqlCommand(commandText, SqlConnection1);
            Image pictureImage = pictureBox.Image;
            MemoryStream pictureStream = new MemoryStream();
            pictureImage.Save(pictureStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            SqlCommand1.Parameters.AddWithValue(CardStoreNames.PictureColumn, pictureStream.ToArray());
            SqlCommand1.Parameters.AddWithValue(CardStoreNames.CardColumn, section1.ToString());
            if (section2.ToString() != string.Empty)
            {
                SqlCommand1.ExecuteNonQuery();
            }
            else
            {
                MessageBox.Show("First fill GUID AND ", "Cmy", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            SqlConnection1.Close();
			SqlCommand1.Dispose();
		}
		catch (System.Exception ss)
		{
            ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void SaveButton_Click(object sender, System.EventArgs e)
	{
		try
		{
            // Same loading step as the capture button, but the result goes to UpdateImage instead
            // of InsertImage.
            pictureBox.Image = System.Drawing.Image.FromFile(ImagePathResolver.WriteTempBitmap(Text, dibPointer, bitsPointer));
            UpdateImage();

			Close();
		}
		catch(Exception ss)
		{
            ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void TransferButton_Click(object sender, System.EventArgs e)
	{
		try
		{
            StringBuilder section1 = new StringBuilder(256);
            GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section1, string.Empty, section1, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
            StringBuilder section2 = new StringBuilder(256);
            GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section2, string.Empty, section2, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
            StringBuilder section3 = new StringBuilder(256);
            GetPrivateProfileString(CardStoreNames.IniSection, CardStoreNames.Section3, string.Empty, section3, 255, System.Windows.Forms.Application.StartupPath + CardStoreNames.IniFileExtension);
            // The three INI values are joined with '/' and passed in place of the window title.
            ImageActions.SaveAs(section1 + "/" + section2 + "/" + section3, dibPointer, bitsPointer);
        }
        catch (Exception ss)
        {
            ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(), Text, System.DateTime.Now.ToString());
        }
	}

	private void SaveMenuItem_Click(object sender, System.EventArgs e)
	{
		try
		{
			// The save menu item runs the capture path, which inserts a row. It does not run the
			// update path.
			CaptureButton_Click(null, null);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void ExportImage_Click(object sender, System.EventArgs e)
	{
		try
		{
			ImageActions.SaveAs(Text, dibPointer, bitsPointer);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}

	private void PrintMenuItem_Click(object sender, System.EventArgs e)
	{
		try
		{
			// The print menu item runs the save-button path.
			SaveButton_Click(null, null);
		}
		catch (System.Exception ss)
		{
			ErrorLogger.LogError(ss.Message + System.Environment.NewLine + ss.StackTrace.ToString(),Text,System.DateTime.Now.ToString());
		}
	}
}

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class NativeBitmapBuffer
{
	public short bufferKind;

	public short bufferTag;

	public IntPtr bufferHandle;

	/// <summary>
	/// bufferTag -1 marks an instance with no native block. Such instances keep bufferHandle at
	/// zero, so the finalizer frees nothing.
	/// </summary>
	public  NativeBitmapBuffer(PixelFormatCode tags)
	{
		bufferKind = (short)tags;
		bufferTag = -1;
	}

	public  NativeBitmapBuffer(PixelFormatCode tags, short arg)
	{
		bufferKind = (short)tags;
		bufferTag = 5;
		// The block is locked, written, then unlocked. The 16-bit 1 goes at offset 0 and arg goes
		// as 32 bits at offset 2. The handle is kept until the finalizer releases it.
		bufferHandle = NativeMemory.GlobalAlloc(66, 6);
		IntPtr block = NativeMemory.GlobalLock(bufferHandle);
		Marshal.WriteInt16(block, 0, 1);
		Marshal.WriteInt32(block, 2, arg);
		NativeMemory.GlobalUnlock(bufferHandle);
	}

	~ NativeBitmapBuffer()
	{
		// Only a non-zero handle is released. That is only the case for instances built with the
		// second constructor.
		if (!bufferHandle.Equals(IntPtr.Zero))
		{
			NativeMemory.GlobalFree(bufferHandle);
		}
	}

}

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class NativeDescriptor
{

	public short descriptorMajor;

	public short descriptorMinor;

	public IntPtr descriptorHandle;

	public  NativeDescriptor()
	{
	}
}

internal sealed class ErrorLogger
{
	/// <summary>
	/// Errors must never escape from logging. Both the size check and the write swallow their own
	/// exceptions.
	/// </summary>
	public static void LogError(string message, string tag, string tarikh)
	{
		try
		{
			FileInfo fileInfo=new FileInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, "Error.log"));
			// Once the log grows past 1,000,000 bytes it is deleted, and the next write starts a
			// new file.
			if (fileInfo.Length > 1000000L)
			{
				fileInfo.Delete();
			}
		}
		catch(Exception){
		}
		try
		{
			StreamWriter sw=File.AppendText(Path.Combine(System.Windows.Forms.Application.StartupPath, "Error.log"));
			sw.WriteLine("Date: " + tarikh);
			sw.WriteLine("Tag: " + tag);
			sw.WriteLine("Message: " + message);
			sw.WriteLine("  ");
			sw.WriteLine("======Q============================ Q================================================");
			sw.WriteLine("======Q============================ Q================================================");
			sw.Close();
		}
		catch (Exception)
		{
		}
	}

	public  ErrorLogger()
	{
	}

}

[StructLayout(LayoutKind.Sequential, Pack = 2)]
internal sealed class NativeLayoutData
{

	public int xOffset;

	public int yOffset;

	public int width;

	public int height;

	public short flags;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public short[] reserved;

	public short paddingA;

	public short paddingB;

	public short paddingC;

	public short paddingD;

	public  NativeLayoutData()
	{
	}
}

internal sealed class ConnectionSettings
{
	[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
	private static extern long WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

	[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
	private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

	public  ConnectionSettings()
	{
	}

	/// <summary>
	/// Builds a SQL Server connection string from four keys in the DataBaseConnection section of
	/// the INI file. Each missing key becomes an empty string.
	/// </summary>
	public static string GetConnectionString()
	{
		string[] parts = new string[8];
		string path = System.Windows.Forms.Application.StartupPath;
		StringBuilder dataSource = new StringBuilder(255);
		var section = "DataBaseConnection";
		GetPrivateProfileString(section, "Datasource", string.Empty, dataSource, 255, path + CardStoreNames.IniFileExtension);
		StringBuilder initialCatalog = new StringBuilder(255);
		GetPrivateProfileString(section, "Initial Catalog", string.Empty, initialCatalog, 255, path + CardStoreNames.IniFileExtension);
		StringBuilder userId = new StringBuilder(255);
		GetPrivateProfileString(section, "User Id", string.Empty, userId, 255, path + CardStoreNames.IniFileExtension);
		StringBuilder password = new StringBuilder(255);
		GetPrivateProfileString(section, "Password", string.Empty, password, 255, path + CardStoreNames.IniFileExtension);
		// An empty Datasource only shows a message. The string is still built and returned, so the
		// connection attempt that follows is what fails.
		if (dataSource.Length == 0)
		{
            MessageBox.Show("First give a config to the twain INI file", "Setup", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
		}
		parts[0] = "Data Source=";
		parts[1] = SettingsValueReader.ValueOrDefault(dataSource.ToString(), "");
		parts[2] = ";Initial Catalog=";
		parts[3] = SettingsValueReader.ValueOrDefault(initialCatalog.ToString(), "");
		parts[4] = ";User Id=";
		parts[5] = SettingsValueReader.ValueOrDefault(userId.ToString(), "");
		parts[6] = ";Password=";
		parts[7] = SettingsValueReader.ValueOrDefault(password.ToString(), "");
		return string.Concat(parts);
	}

}
