/*
 * Checks the builds list MainForm fills from the embedded builds with no radio plugged in. It also
 * checks the target, files and version the form shows for a selected build.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LightningLight.Tests
{
	public class StartTests
	{
		[Fact]
		public void ListsEmbeddedBuildsAndShowsTheSelectedOne()
		{
			using (Radio radio = new Radio())
			{
				MainForm form = radio.Start();
				ListBox builds = Radio.Find<ListBox>(form, "m_buildsListBox");

				Assert.Equal("Radio Flash Update - Lightning Light 2.1.10", form.Text);
				// Sorted, since only the kernel build's first place is fixed. Each item reads
				// device - firmware.
				Assert.Equal(new[] { "Mobile - kernel-2.0", "Portable - 5.6.0", "Portable-G2 - 5.6.0" }, Radio.Items(builds).OrderBy(build => build));
				builds.SelectedIndex = builds.FindStringExact("Portable - 5.6.0");
				Assert.Equal(new[] { "app.jimage", "data.jimage" }, Radio.Items(Radio.Find<ListBox>(form, "m_filesToFlashListBox")).OrderBy(file => file));
				Assert.Equal("Portable", Radio.Find<TextBox>(form, "m_targetTextBox").Text);
				Assert.EndsWith(": 3.1", Radio.Find<Label>(form, "m_neoVisionVersionLabel").Text);
			}
		}

		[Fact]
		public void KernelBuildComesFirstWithItsOwnFilesAndTarget()
		{
			using (Radio radio = new Radio())
			{
				MainForm form = radio.Start();
				ListBox builds = Radio.Find<ListBox>(form, "m_buildsListBox");

				Assert.Equal("Mobile - kernel-2.0", builds.Items[0].ToString());
				// Selecting another build first makes setting index 0 a real change, so the form
				// reloads the kernel build's files and target.
				builds.SelectedIndex = 1;
				builds.SelectedIndex = 0;
				Assert.Equal(new[] { "kernel.jimage" }, Radio.Items(Radio.Find<ListBox>(form, "m_filesToFlashListBox")));
				Assert.Equal("Mobile", Radio.Find<TextBox>(form, "m_targetTextBox").Text);
			}
		}
	}
}
