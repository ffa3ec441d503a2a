/*
 * Drives whole flashes through MainForm's buttons and menus against a Radio folder. Each test then
 * checks what lands there: the written images, the event log lines, whether a reset deleted boot,
 * and the form's return code. The assertions follow PerformClick directly, so the tests rely on a
 * flash finishing inside the click. Radio arrivals and removals need pumped messages, since the
 * poll timer delivers them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LightningLight.Tests
{
	public class FlashTests
	{
		private static readonly byte[] PORTABLE_APP_IMAGE = { 0x4a, 0x49, 0x4d, 0x01, 0x10, 0x20, 0x30 };
		private static readonly byte[] PORTABLE_DATA_IMAGE = { 0x4a, 0x49, 0x4d, 0x02, 0x11, 0x21, 0x31, 0x41 };

		/// <summary>
		/// Sorted, since Directory.GetFiles gives no set order. Only .jimage files count, so boot
		/// and type are left out.
		/// </summary>
		private static string[] Flashed(Radio radio)
		{
			return Directory.GetFiles(radio.Folder, "*.jimage").Select(Path.GetFileName).OrderBy(file => file).ToArray();
		}

		[Fact]
		public void StartWritesEveryFileOfTheBuildAndResetsTheRadio()
		{
			using (Radio radio = new Radio())
			{
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				MainForm form = radio.Start();
				Button start = Radio.Find<Button>(form, "m_startButton");

				start.PerformClick();

				Assert.Equal(PORTABLE_APP_IMAGE, radio.Read("app.jimage"));
				Assert.Equal(PORTABLE_DATA_IMAGE, radio.Read("data.jimage"));
				Assert.Equal(2, Radio.Items(Radio.Find<ListBox>(form, "m_eventLogListBox")).Count(line => line.EndsWith("was successfully flashed.")));
				// Reset deletes boot, so its absence shows the radio left boot mode after both
				// files were written.
				Assert.False(radio.Has("boot"));
				Assert.False(start.Enabled);
				Assert.Equal(0, form.GetReturnApplicationCode());
			}
		}

		[Fact]
		public void RadioGoneBeforeStartFailsFlashInitialization()
		{
			using (Radio radio = new Radio())
			{
				MainForm form = radio.Start();
				Button start = Radio.Find<Button>(form, "m_startButton");
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				// Detected by a device poll, so the next poll, which would see the radio gone, is
				// still to come when Start is clicked.
				Assert.True(Radio.PumpUntil(() => start.Enabled));
				// With boot gone, the connection check fails at FlashInit while the form still
				// shows a radio.
				File.Delete(Path.Combine(radio.Folder, "boot"));

				start.PerformClick();

				Assert.Contains("Unable to initialize flash mode.", Radio.Items(Radio.Find<ListBox>(form, "m_eventLogListBox")));
				Assert.Empty(Flashed(radio));
				Assert.Equal(1, form.GetReturnApplicationCode());
			}
		}

		[Fact]
		public void StopEndsTheFlashAfterTheCurrentFile()
		{
			using (Radio radio = new Radio())
			{
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				MainForm form = radio.Start();
				Button stop = Radio.Find<Button>(form, "m_stopButton");
				Label currentDownload = Radio.Find<Label>(form, "m_currentDownloadLabel");
				string stopText = null;
				// Clicks Stop once the label names an image file, which happens during the first
				// file. Clicks happen only while Stop is enabled.
				currentDownload.TextChanged += delegate
				{
					if (currentDownload.Text.EndsWith(".jimage") && stop.Enabled)
					{
						stop.PerformClick();
						stopText = stop.Text;
					}
				};

				Radio.Find<Button>(form, "m_startButton").PerformClick();

				// Stop is only marked Pending and the current file still finishes, so the test
				// expects one image and return code 2.
				Assert.Equal("Pending", stopText);
				Assert.Single(Flashed(radio));
				Assert.Equal(2, form.GetReturnApplicationCode());
			}
		}

		[Fact]
		public void AutoWriteFlashesEachNewRadioWithNoClick()
		{
			using (Radio radio = new Radio())
			{
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				MainForm form = radio.Start();
				CheckBox autoWrite = Radio.Find<CheckBox>(form, "m_autoWriteCheckbox");
				Assert.True(autoWrite.Enabled);
				autoWrite.Checked = true;
				Radio.Find<Button>(form, "m_startButton").PerformClick();
				// Lets a poll see boot gone after the reset, so the next plug-in arrives as a new
				// radio. The images are then deleted, so only a second flash can recreate them.
				Radio.Pump(300);
				foreach (string image in Directory.GetFiles(radio.Folder, "*.jimage"))
				{
					File.Delete(image);
				}

				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);

				// There is no click here, so the arrival alone must flash the radio and reset it.
				Assert.True(Radio.PumpUntil(() => !radio.Has("boot")));
				Assert.Equal(new[] { "app.jimage", "data.jimage" }, Flashed(radio));
				Assert.True(autoWrite.Checked);
			}
		}

		[Fact]
		public void DownloadRefusesARadioThatNoBuildIsFor()
		{
			using (Radio radio = new Radio())
			using (Timer answer = new Timer())
			{
				// Without a type the radio is a legacy one, and no build is for it.
				File.WriteAllBytes(Path.Combine(radio.Folder, "boot"), Radio.BOOT_INIT);
				// The refusal is a message box, answered here by closing it.
				int dialogs = 0;
				// The message box pumps messages while open, so this timer still ticks and closes
				// it.
				answer.Interval = 50;
				answer.Tick += delegate
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(open => !(open is MainForm)).ToArray())
					{
						dialog.Close();
						dialogs++;
					}
				};
				answer.Start();

				// With the download argument the form acts and closes itself, which the test waits
				// for as disposal.
				MainForm form = radio.Start(MainForm.STRING_ARG_DOWNLOAD);

				Assert.True(Radio.PumpUntil(() => form.IsDisposed));
				Assert.Equal(1, dialogs);
				Assert.Equal(3, form.GetReturnApplicationCode());
				Assert.Empty(Flashed(radio));
			}
		}

		[Fact]
		public void LegacyG2OptionOffersPortableG2BuildsAndTurnsAutoWriteOff()
		{
			using (Radio radio = new Radio())
			{
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				MainForm form = radio.Start();
				ToolStripMenuItem options = (ToolStripMenuItem)form.MainMenuStrip.Items["optionsToolStripMenuItem"];

				// The option adds the Portable-G2 build for a Portable radio and disables auto
				// write.
				options.DropDownItems["flashLegacyG2sToolStripMenuItem"].PerformClick();

				Assert.Equal(new[] { "Portable - 5.6.0", "Portable-G2 - 5.6.0" }, Radio.Items(Radio.Find<ListBox>(form, "m_buildsListBox")).OrderBy(build => build));
				Assert.False(Radio.Find<CheckBox>(form, "m_autoWriteCheckbox").Enabled);
			}
		}

		[Fact]
		public void ClearEmptiesTheEventLogAndClosingResetsAWaitingRadio()
		{
			using (Radio radio = new Radio())
			{
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				MainForm form = radio.Start();
				ListBox eventLog = Radio.Find<ListBox>(form, "m_eventLogListBox");
				eventLog.Items.Add("File [x] was successfully flashed.");

				eventLog.ContextMenuStrip.Items["m_eventLogClearToolStripMenuItem"].PerformClick();
				Assert.Empty(eventLog.Items);

				// Closing while a radio waits in boot mode resets it, which deletes boot.
				form.Close();
				Assert.False(radio.Has("boot"));
			}
		}
	}
}
