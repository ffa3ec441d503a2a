// STAND-IN: takes the place of the maker's USB library and the Savanna radio in USB boot mode, with
// its driver, none of which is on this machine. The folder named by the environment variable
// SAVANNA_FLASH_DEVICE stands for the USB port; unset, no radio is ever there.
//  - boot: while it is there, a radio in boot mode is plugged in; its bytes answer the boot-init read.
//  - type: the radio's RadioType name; without it the radio is POSSIBLE_LEGACY.
// Flashed images are written into the folder under their own file names, and a reset deletes boot.
// Nothing posts device messages here, so a timer watches boot and hands its arrival and removal to the
// window's own WndProc as WM_DEVICECHANGE.

using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SavannaFlashDLLWrapper;

namespace CommonMirevel.Communications.MirevelUSB
{
	public class USBDevice
	{
		public const int WM_DEVICECHANGE						= 0x0219;
		public const int DBT_DEVICEARRIVAL						= 0x8000;
		public const int DBT_DEVICEREMOVECOMPLETE				= 0x8004;
		protected const int DBT_DEVTYP_DEVICEINTERFACE			= 5;

		public enum DeviceType
		{
			UNKNOWN					= 0,
			SAVANNA_FLASH			= 1,
		};

		/// <summary>
		/// Header of a device broadcast, as a WM_DEVICECHANGE message's LParam points to it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		protected struct DeviceBroadcastInterface
		{
			public int		size;
			public int		deviceType;
			public int		reserved;
			public Guid		classGuid;
		};

		protected static readonly Guid SAVANNA_FLASH_INTERFACE_GUID = new Guid("03625848-b891-4d1d-a264-60588f7f60e2");

		public static bool IsDeviceInterface(Message message)
		{
			return (message.LParam != IntPtr.Zero) && (ReadBroadcast(message).deviceType == DBT_DEVTYP_DEVICEINTERFACE);
		}

		public static DeviceType GetDeviceType(Message message)
		{
			return (ReadBroadcast(message).classGuid == SAVANNA_FLASH_INTERFACE_GUID) ? DeviceType.SAVANNA_FLASH : DeviceType.UNKNOWN;
		}

		private static DeviceBroadcastInterface ReadBroadcast(Message message)
		{
			return (DeviceBroadcastInterface)Marshal.PtrToStructure(message.LParam, typeof(DeviceBroadcastInterface));
		}
	}

	public class USBDeviceSavannaFlash : USBDevice
	{
		public enum RadioType
		{
			PORTABLE				= 0,
			MOBILE					= 1,
			CONTROL_HEAD			= 2,
			HANDHELD_CONTROL_HEAD	= 3,
			PORTABLE_G2				= 4,
			POSSIBLE_LEGACY			= 5,
		};

		private const string STRING_PORT_VARIABLE				= "SAVANNA_FLASH_DEVICE";
		private const string STRING_BOOT_FILE					= "boot";
		private const string STRING_TYPE_FILE					= "type";
		private const int FLASH_BLOCK_SIZE_IN_BYTES				= 4096;
		private const int DEVICE_POLL_INTERVAL_IN_MS			= 100;

		private bool						m_isConnected;		// Set by Connect, cleared by Close and Reset
		private Control						m_window;			// Window that device changes are sent to
		private bool						m_isBootThere;		// Whether boot was there at the last poll
		private Timer						m_pollTimer;
		private IntPtr						m_broadcast;		// Device broadcast handed on with each message

		/// <summary>
		/// Path of a file in the port folder, or null when no port is set.
		/// </summary>
		private static string PortFile(string fileName)
		{
			string portFolder = Environment.GetEnvironmentVariable(STRING_PORT_VARIABLE);
			return String.IsNullOrEmpty(portFolder) ? null : Path.Combine(portFolder, fileName);
		}

		/// <summary>
		/// An unplugged radio answers nothing, so a connection lasts only while boot is there.
		/// </summary>
		private bool IsConnected()
		{
			return m_isConnected && File.Exists(PortFile(STRING_BOOT_FILE));
		}

		public bool Connect()
		{
			m_isConnected = File.Exists(PortFile(STRING_BOOT_FILE));
			return m_isConnected;
		}

		public void Close()
		{
			m_isConnected = false;
		}

		public int ReadBlock(ref byte[] buffer, int length)
		{
			if (IsConnected() == false)
			{
				return 0;
			}
			byte[] answer = File.ReadAllBytes(PortFile(STRING_BOOT_FILE));
			int count = Math.Min(length, answer.Length);
			Array.Copy(answer, buffer, count);
			return count;
		}

		public RadioType GetRadioType()
		{
			string typeFile = PortFile(STRING_TYPE_FILE);
			if (File.Exists(typeFile) == false)
			{
				return RadioType.POSSIBLE_LEGACY;
			}
			return (RadioType)Enum.Parse(typeof(RadioType), File.ReadAllText(typeFile).Trim());
		}

		public int FlashInit()
		{
			return IsConnected() ? 1 : 0;
		}

		/// <summary>
		/// Writes the image into the port folder, reporting its size and then the bytes written.
		/// Returns the bytes written, or 0 when no radio is connected or the file can't be read.
		/// </summary>
		public int FlashFileWCB(string fileName, SavannaFlashDLLProxy.ProgressDelegate getProgressMax, SavannaFlashDLLProxy.ProgressDelegate showProgressValue)
		{
			byte[] image;
			if (IsConnected() == false)
			{
				return 0;
			}
			try
			{
				image = File.ReadAllBytes(fileName);
			}
			catch (Exception)
			{
				return 0;
			}
			getProgressMax(image.Length);
			using (FileStream radioStream = File.Create(PortFile(Path.GetFileName(fileName))))
			{
				for (int offset = 0; offset < image.Length; offset += FLASH_BLOCK_SIZE_IN_BYTES)
				{
					int size = Math.Min(FLASH_BLOCK_SIZE_IN_BYTES, image.Length - offset);
					radioStream.Write(image, offset, size);
					showProgressValue(offset + size);
				}
			}
			return image.Length;
		}

		/// <summary>
		/// The radio leaves boot mode, so boot is deleted.
		/// </summary>
		public bool Reset()
		{
			if (IsConnected() == false)
			{
				return false;
			}
			File.Delete(PortFile(STRING_BOOT_FILE));
			m_isConnected = false;
			return true;
		}

		/// <summary>
		/// From now on, boot appearing or vanishing reaches the window as a device arrival or removal,
		/// until the window is destroyed.
		/// </summary>
		public void RegisterForDeviceNotificationsSavannaFlashNoSearch(IntPtr windowHandle, ref IntPtr notificationHandle)
		{
			DeviceBroadcastInterface broadcast = new DeviceBroadcastInterface();
			broadcast.size = Marshal.SizeOf(typeof(DeviceBroadcastInterface));
			broadcast.deviceType = DBT_DEVTYP_DEVICEINTERFACE;
			broadcast.classGuid = SAVANNA_FLASH_INTERFACE_GUID;
			m_broadcast = Marshal.AllocHGlobal(broadcast.size);
			Marshal.StructureToPtr(broadcast, m_broadcast, false);

			m_window = Control.FromHandle(windowHandle);
			m_isBootThere = File.Exists(PortFile(STRING_BOOT_FILE));
			m_pollTimer = new Timer();
			m_pollTimer.Interval = DEVICE_POLL_INTERVAL_IN_MS;
			m_pollTimer.Tick += new EventHandler(OnPollTimer_Tick);
			m_window.HandleDestroyed += new EventHandler(OnWindow_HandleDestroyed);
			m_pollTimer.Start();
		}

		private void OnPollTimer_Tick(object sender, EventArgs e)
		{
			bool isBootThere = File.Exists(PortFile(STRING_BOOT_FILE));
			if (isBootThere != m_isBootThere)
			{
				// Updated before the window runs, since it may pump messages and so poll again.
				m_isBootThere = isBootThere;
				IntPtr deviceEvent = new IntPtr(isBootThere ? DBT_DEVICEARRIVAL : DBT_DEVICEREMOVECOMPLETE);
				Message message = Message.Create(m_window.Handle, WM_DEVICECHANGE, deviceEvent, m_broadcast);
				MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
				wndProc.Invoke(m_window, new object[] { message });
			}
		}

		private void OnWindow_HandleDestroyed(object sender, EventArgs e)
		{
			m_pollTimer.Dispose();
			Marshal.FreeHGlobal(m_broadcast);
		}
	}
}
