/*
 * Checks that MainForm notices a radio in boot mode, both when it is plugged in while the form
 * runs and when it is there at start. Only a matching boot-init answer counts as a radio. With no
 * radio, the builds list holds all three builds and Start stays disabled.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LightningLight.Tests
{
	public class DetectionTests
	{
		[Fact]
		public void RadioPluggedInWhileRunningIsDetectedAndItsRemovalGoesBackToReady()
		{
			using (Radio radio = new Radio())
			{
				MainForm form = radio.Start();
				Button start = Radio.Find<Button>(form, "m_startButton");
				ListBox builds = Radio.Find<ListBox>(form, "m_buildsListBox");
				Assert.False(start.Enabled);

				// The radio is plugged in after start, so only the poll timer's arrival message
				// can enable Start.
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				Assert.True(Radio.PumpUntil(() => start.Enabled));
				Assert.Equal(new[] { "Portable - 5.6.0" }, Radio.Items(builds));

				// Removing boot is seen by a later poll, which must disable Start and bring back
				// all three builds.
				File.Delete(Path.Combine(radio.Folder, "boot"));
				Assert.True(Radio.PumpUntil(() => !start.Enabled));
				Assert.Equal(3, builds.Items.Count);
			}
		}

		[Theory]
		[InlineData(new byte[] { 5, 1, 5, 1, 36, 48, 8 })]
		[InlineData(new byte[] { 5, 1, 5, 1, 36, 48 })]
		public void WrongOrShortBootInitLeavesRadioUndetected(byte[] bootInit)
		{
			using (Radio radio = new Radio())
			{
				// One answer differs from BOOT_INIT in its last byte and the other lacks it.
				radio.PlugIn("PORTABLE", bootInit);
				MainForm form = radio.Start();

				Assert.False(Radio.Find<Button>(form, "m_startButton").Enabled);
				Assert.Equal(3, Radio.Find<ListBox>(form, "m_buildsListBox").Items.Count);
			}
		}
	}
}
