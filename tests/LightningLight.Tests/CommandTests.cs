using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace LightningLight.Tests
{
	public class CommandTests
	{
		/// <summary>
		/// Runs the exe beside the tests, where the build put its libraries (not the shadow copy
		/// that the tests load), with the argument and the input, and returns its exit code.
		/// </summary>
		private static int Run(string argument, string input, out string output)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LightningLight.exe") + "\" " + argument);
			startInfo.UseShellExecute = false;
			startInfo.RedirectStandardInput = true;
			startInfo.RedirectStandardOutput = true;
			using (Process process = Process.Start(startInfo))
			{
				process.StandardInput.Write(input);
				process.StandardInput.Close();
				output = process.StandardOutput.ReadToEnd();
				Assert.True(process.WaitForExit(60000));
				return process.ExitCode;
			}
		}

		[Fact]
		public void DownloadFlashesTheWaitingRadioAndExitsWithNoError()
		{
			using (Radio radio = new Radio())
			{
				radio.PlugIn("PORTABLE", Radio.BOOT_INIT);
				string output;

				Assert.Equal(0, Run("download", "", out output));
				Assert.True(radio.Has("app.jimage"));
				Assert.True(radio.Has("data.jimage"));
			}
		}

		[Fact]
		public void HelpPrintsTheUsageAndExitsOnEnter()
		{
			string output;

			Assert.Equal(0, Run("help", "\n", out output));
			Assert.Contains("download:", output);
			Assert.Contains("help:", output);
		}
	}
}
