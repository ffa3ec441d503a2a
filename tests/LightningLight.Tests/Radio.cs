using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using LightningLight;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LightningLight.Tests
{
	/// <summary>
	/// A stand-in radio folder of the test's own, and MainForm started on it as Program starts it.
	/// </summary>
	public class Radio : IDisposable
	{
		public static readonly byte[] BOOT_INIT = { 5, 1, 5, 1, 36, 48, 7 };

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "radio-" + Guid.NewGuid().ToString("N"));
		private readonly List<Form> m_forms = new List<Form>();

		public Radio()
		{
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("SAVANNA_FLASH_DEVICE", Folder);
		}

		public void PlugIn(string radioType, byte[] bootInit)
		{
			File.WriteAllText(Path.Combine(Folder, "type"), radioType);
			File.WriteAllBytes(Path.Combine(Folder, "boot"), bootInit);
		}

		public bool Has(string fileName)
		{
			return File.Exists(Path.Combine(Folder, fileName));
		}

		public byte[] Read(string fileName)
		{
			return File.ReadAllBytes(Path.Combine(Folder, fileName));
		}

		/// <summary>
		/// Builds and shows the form, and pumps its messages until it has registered for device changes.
		/// </summary>
		public MainForm Start(params string[] arguments)
		{
			Application.EnableVisualStyles();
			MainForm form = new MainForm(new List<string>(arguments));
			m_forms.Add(form);
			form.Show();
			Pump(500);
			return form;
		}

		public static T Find<T>(Control form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static string[] Items(ListBox listBox)
		{
			List<string> items = new List<string>();
			foreach (object item in listBox.Items)
			{
				items.Add(item.ToString());
			}
			return items.ToArray();
		}

		public static void Pump(int milliseconds)
		{
			PumpUntil(() => false, milliseconds);
		}

		/// <summary>
		/// Pumps messages until the condition holds or the time runs out; returns the condition.
		/// </summary>
		public static bool PumpUntil(Func<bool> condition, int milliseconds = 5000)
		{
			Stopwatch stopwatch = Stopwatch.StartNew();
			while (!condition() && stopwatch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return condition();
		}

		public void Dispose()
		{
			foreach (Form form in m_forms)
			{
				form.Dispose();
			}
			Directory.Delete(Folder, true);
		}
	}
}
