/*
 * Checks that MainForm shows and gives its manager, read from the private manager field by
 * reflection, a label and progress bar on the form itself, and that SliderBox clamps Value to its
 * range, raises ValueChanged and steps on a click.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using BrameRel.Control;
using Xunit;

namespace NewsPaper.Tests
{
	public class WindowTests
	{
		[Fact]
		public void MainForm_OpensWithItsManager()
		{
			using (MainForm form = new MainForm())
			{
				form.Show();
				Application.DoEvents();

				NewsPaperManager manager = (NewsPaperManager)typeof(MainForm)
					.GetField("manager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.True(form.Visible);
				Assert.Same(form, manager.Label.FindForm());
				Assert.Same(form, manager.ProgressBar.FindForm());
			}
		}

		[Fact]
		public void SliderBox_HoldsValueInRangeAndReportsChanges()
		{
			using (Form form = new Form())
			{
				SliderBox slider = new SliderBox();
				form.Controls.Add(slider);
				slider.Maximum = 200;
				slider.Minimum = -50;
				int changes = 0;
				slider.ValueChanged += (s, e) => changes++;

				slider.Value = 300;
				Assert.Equal(200, slider.Value);
				slider.Value = -80;
				Assert.Equal(-50, slider.Value);
				slider.Value = 20;
				Assert.Equal(20, slider.Value);
				// Each of the three assignments changes the value, clamped ones included, so
				// ValueChanged fires three times.
				Assert.Equal(3, changes);

				// After a resize a click left of the thumb, which stands at 70 of 250 along the track, steps down.
				slider.Width = 250;
				// OnMouseDown is protected, so the click at x = 95, y = 9 is sent through
				// reflection.
				typeof(SliderBox).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(slider, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 95, 9, 0) });
				Assert.Equal(10, slider.Value);
			}
		}
	}
}
