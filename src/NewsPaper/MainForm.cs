/*
 * Turns a picture into a newspaper-style screen through a NewsPaperManager, which owns the gray
 * and result images and runs each job in the background, then calls back the handler passed to it.
 * Open loads a file, and OnImageLoaded shows its gray version and takes its resolution as the DPI
 * setting. Make copies the sliders and check boxes into a DrawSetting and starts CreateImage.
 * OnImageCreated then colours the result through ShowResult. Save turns the save dialog's filter
 * entry into an ImageType with an option for that type. Cancel stops whichever job is running.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using NewsPaper.Properties;

namespace NewsPaper
{
	/// <summary>
	/// The main window: opens a picture, makes its newspaper screen, colours and saves it.
	/// </summary>
	public partial class MainForm : Form
	{
		private NewsPaperManager manager;

		public MainForm()
		{
			InitializeComponent();
			cmbTiff.DataSource = Enum.GetValues(typeof(TiffCompressOption));
			lblStatus.Text = Resources.str_Ready;
			manager = new NewsPaperManager(lblStatus, pgbStatus);
		}

		// Shows the error of a finished job, if it has one
		private bool ShowError(RunWorkerCompletedEventArgs e)
		{
			// The job's failure can come either as an exception thrown in the worker (Error) or as
			// an exception returned as its Result. The return value tells callers to stop when one
			// was shown.
			Exception ex = e.Error ?? e.Result as Exception;
			if (ex != null)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return ex != null;
		}

		private void ShowResult()
		{
			// Recolours the manager's result with the current foreground and background colours
			// before showing it, so it is called both after Make and after a colour change.
			manager.ConvertColor(dlgForeColor.Color, dlgBackColor.Color);
			picResult.Image = manager.ResultImage;
			picResult.Refresh();
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			if (dlgOpen.ShowDialog(this) != DialogResult.OK)
				return;

			// the manager disposes the pictures it replaces
			picGray.Image = null;
			picResult.Image = null;
			manager.LoadImage(dlgOpen.FileName, OnImageLoaded);
		}

		private void OnImageLoaded(object sender, RunWorkerCompletedEventArgs e)
		{
			lblStatus.Text = Resources.str_Ready;
			if (ShowError(e))
				return;

			picGray.Image = manager.GrayImage;
			// The loaded picture's horizontal resolution becomes the DPI setting, truncated; for
			// example 72.5 becomes 72.
			sldDpi.Value = (int)manager.GrayImage.HorizontalResolution;
		}

		private void btnMake_Click(object sender, EventArgs e)
		{
			NewsPaperManager.DrawSetting ds = new NewsPaperManager.DrawSetting();
			ds.antialias = chkAntiAlias.Checked;
			ds.bipolar = chkBipolar.Checked;
			ds.maxdot = sldMaxDot.Value;
			ds.mindot = sldMinDot.Value;
			ds.dpi = sldDpi.Value;
			ds.dots = sldDots.Value;
			ds.density = sldDensity.Value;
			ds.pos_x = sldPosX.Value;
			ds.pos_y = sldPosY.Value;

			lblStatus.Text = Resources.str_Making;
			manager.CreateImage(ds, OnImageCreated);
		}

		private void OnImageCreated(object sender, RunWorkerCompletedEventArgs e)
		{
			// This check has to come before ShowError, because reading Result of a cancelled job
			// throws InvalidOperationException.
			if (e.Cancelled)
			{
				lblStatus.Text = Resources.str_Cancelled;
				return;
			}

			lblStatus.Text = Resources.str_Ready;
			if (ShowError(e))
				return;

			ShowResult();
			lblStatus.Text = Resources.str_Made;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// This is null when no job is running, and then the click does nothing.
			BackgroundWorker worker = manager.CurrentWorker;
			if (worker != null)
			{
				worker.CancelAsync();
			}
		}

		private void btnColor_Click(object sender, EventArgs e)
		{
			// Both colour buttons share this handler, and the sender decides which dialog opens.
			// The result is recoloured only if one is already shown.
			ColorDialog dlg = (sender == btnForeColor ? dlgForeColor : dlgBackColor);
			if (dlg.ShowDialog(this) == DialogResult.OK && picResult.Image != null)
			{
				ShowResult();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (dlgSave.ShowDialog(this) != DialogResult.OK)
				return;

			// the filter's entries follow ImageType
			ImageType type = (ImageType)(dlgSave.FilterIndex - 1);
			// BMP and GIF keep a null option. JPEG gets the quality slider as an int from 1 to
			// 100. HDP gets the same value as a fraction; for example 90 becomes 0.9f.
			object option = null;
			switch (type)
			{
				case ImageType.PNG:
					option = (chkInterlace.Checked ? PngInterlaceOption.On : PngInterlaceOption.Off);
					break;
				case ImageType.JPEG:
					option = sldQuality.Value;
					break;
				case ImageType.TIFF:
					option = cmbTiff.SelectedItem;
					break;
				case ImageType.HDP:
					option = sldQuality.Value / 100f;
					break;
			}
			manager.SaveImage(dlgSave.FileName, type, option, OnImageSaved);
		}

		private void OnImageSaved(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!ShowError(e))
			{
				lblStatus.Text = Resources.str_Saved;
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// The boxes let go of the images before the manager clears them.
			picGray.Image = null;
			picResult.Image = null;
			manager.Clear();
			lblStatus.Text = Resources.str_Ready;
		}
	}
}
