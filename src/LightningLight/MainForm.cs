/*
 * Flashes firmware images embedded in the executable's resources onto a USB-attached radio,
 * grouping the images into selectable builds and refusing radios of the wrong type. At startup the
 * form reads the resource entries into packages, fills the builds list and then tries to detect
 * and verify a device; Windows device-change messages re-run detection on arrival and removal.
 * Verifying a device moves the state to WaitingForStart, which enables Start, and the Start
 * button's EnabledChanged handler filters the builds to the attached radio type or, in auto-write
 * mode after a first flash, flashes at once. Flashing extracts each file of the selected package
 * to the temp folder, sends it with progress callbacks, resets the radio and records an error code
 * that a "download" command-line run returns as its exit code.
 */
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using System.Reflection;
using System;
using System.Drawing;
using System.Windows.Forms;

using Common.GUI;
using CommonMirevel.Communications.MirevelUSB;
using SavannaFlashDLLWrapper;

namespace LightningLight
{
	public class MainForm : Form
	{
		/********************************************************************************************************/
		/* CONSTANTS																														*/
		/********************************************************************************************************/
		public const string STRING_APP_NAME							= "Lightning Light";
		/// <summary>
		/// Shown in the window title and console title, e.g. "Lightning Light 2.1.10".
		/// </summary>
		public const byte APP_VERSION_MAJOR							= 2 ;
		public const byte APP_VERSION_MINOR							= 1 ;
		public const byte APP_VERSION_REVISION						= 10 ;
		/// <summary>
		/// Size of the per-device-type counters; matches the five device names "Portable",
		/// "Mobile", "Control Head", "Handheld Control Head" and "Portable-G2".
		/// </summary>
		private const int NUM_DOWNLOAD_TYPES						= 5;
		
		/// <summary>
		/// Expected reply read right after connecting; VerifySavanna accepts a device only when all
		/// seven bytes match in order.
		/// </summary>
		private const int SAVANNA_BOOT_INIT_BYTE_0					= 5;
		private const int SAVANNA_BOOT_INIT_BYTE_1					= 1;
		private const int SAVANNA_BOOT_INIT_BYTE_2					= 5;
		private const int SAVANNA_BOOT_INIT_BYTE_3					= 1;
		private const int SAVANNA_BOOT_INIT_BYTE_4					= 36;
		private const int SAVANNA_BOOT_INIT_BYTE_5					= 48;
		private const int SAVANNA_BOOT_INIT_BYTE_6					= 7;
		private const int SAVANNA_BOOT_INIT_LENGTH_IN_BYTES			= 7;

		private const int SAVANNA_BOOT_WRITE_BYTE_0					= 2;
		private const int SAVANNA_BOOT_WRITE_BYTE_1					= 0;
		private const int SAVANNA_BOOT_WRITE_BYTE_2					= 3;
		private const int SAVANNA_BOOT_WRITE_BYTE_3					= 240;
		private const int SAVANNA_BOOT_WRITE_LENGTH_IN_BYTES		= 4;

		/// <summary>
		/// Pause after each flashed file before the temp file is deleted and the next file starts.
		/// </summary>
		private const int SAVANNA_DELAY_INTER_FLASH_FILE_IN_MS		= 500;

		/// <summary>
		/// Command-line words looked up in m_argumentList by exact, case-sensitive match.
		/// </summary>
		public const string STRING_ARG_DOWNLOAD = "download";
		public const string STRING_ARG_HELP = "help";

		private const string APP_STRING_RAW_EXT						= ".raw";
		private const string APP_STRING_JIMAGE_EXT					= ".jimage";
		private const string APP_STRING_CSHARP_RES_BIN_EXT			= ".resources";

		/// <summary>
		/// These entry names are filtered out when the resources are scanned, since only keys
		/// containing ".jimage" become flash images.
		/// </summary>
		private const string RESOURCE_RELEASE_NAME_ENTRY			= "ReleaseName";
		private const string RESOURCE_NEOVISION_ENTRY				= "NeoVision";
		private const string RESOURCE_TARGET_ENTRY					= "Target";

		private const string APP_STRING_NEOVISION_LABEL_PREFIX		= "Editor version associated with this build: ";
		

        /********************************************************************************************************/
        /* PRIVATE ENUMS																														*/
        /********************************************************************************************************/
        private enum AppState
        {
			Ready						= 0,			// Waiting for connection from the Savanna device
			WaitingForStart				= 1,			// Waiting for the start button to be hit
			Downloading					= 2,			// Currently downloading
        };

        private enum Error
        {
			NONE						=  0,
			FLASH_INITIALIZATION		=  1,
			FLASH_INCOMPLETE			=  2,
			INCOMPATIBLE_TARGET			=  3,
        };

        /********************************************************************************************************/
        /* PRIVATE MEMBERS																														*/
        /********************************************************************************************************/
		private USBDeviceSavannaFlash					m_usbDevice;			// Device interface class
        /// <summary>
        /// Checked between files in the flash loop; set by Stop, by closing, and by
        /// EnterStateReady, and cleared again only by SetState when the state becomes Ready or
        /// WaitingForStart.
        /// </summary>
        private bool									m_isStopped;			// Flag to abort download when enabled
        /// <summary>
        /// Ends the pumping wait in ProcessArgumentList and stops the command-line run from
        /// flashing or closing again once the user has chosen to close.
        /// </summary>
        private bool									m_isExit;				// Flag to abort download and exit when enabled
        private AppState								m_appState;				// Current application state
		/// <summary>
		/// Kept in fields so the same delegate instances passed to FlashFileWCB stay referenced for
		/// the life of the form.
		/// </summary>
		private SavannaFlashDLLProxy.ProgressDelegate	m_getProgressMaxDelegate;
		private SavannaFlashDLLProxy.ProgressDelegate	m_showProgressValueDelegate;
		/// <summary>
		/// True until a flash is attempted; while true the auto-write path does not flash
		/// automatically, so the first radio in a session is always started by hand.
		/// </summary>
		private bool                                    m_firstTimeFlashing = true;
        private IntPtr									m_notificationHandle;
		private List<string>							m_argumentList;
		/// <summary>
		/// Outcome of the last flash attempt; its integer value is the application return code.
		/// </summary>
		private Error									m_appError;
		private string									m_providedBuildName;
		private USBDeviceSavannaFlash.RadioType			m_targetRadioType;
		/// <summary>
		/// True only for the duration of FlashSavanna, so the Start button disable caused by
		/// entering Downloading does not uncheck auto-write and reset the builds list.
		/// </summary>
		private bool									flashingRadio = false;
		private bool									flashingLegacyG2s = false;
		/// <summary>
		/// Builds currently listed, possibly filtered to the attached radio type; packagesArr is
		/// its array copy and is indexed by the list box's SelectedIndex, so both must stay in the
		/// same order as the list box items.
		/// </summary>
		private List<Package_Entry> currPackages;
		/// <summary>
		/// Every build found in the resources, in discovery order; used to restore or re-filter the
		/// list.
		/// </summary>
		private List<Package_Entry> originalPackages;
		private Package_Entry[] packagesArr;
		/// <summary>
		/// Set when the builds list was filtered so resetBuildsList knows it must rebuild from
		/// originalPackages.
		/// </summary>
		private bool packageChanged = false;
		/// <summary>
		/// True when no device type has more than one build, meaning a radio's type alone picks its
		/// build without asking the user.
		/// </summary>
		private bool autoWriteBetweenDevices;
        /****************************************************************/
        /* COMPONENT DESIGNER VARIABLES: BEGIN															*/
        /****************************************************************/
		private System.Windows.Forms.Label m_currentDownloadLabel;
		private System.Windows.Forms.ProgressBar m_downloadProgressBar;
		private System.Windows.Forms.ToolTip m_toolTip;
		private System.Windows.Forms.OpenFileDialog m_openFileDialog;
		private System.Windows.Forms.ListBox m_eventLogListBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.Button m_stopButton;
		private System.Windows.Forms.ContextMenuStrip m_eventLogContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_eventLogClearToolStripMenuItem;
		private System.Windows.Forms.Button m_startButton;
		private System.Windows.Forms.ListBox m_buildsListBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Timer m_argumentListTimer;
		private System.Windows.Forms.Label m_neoVisionVersionLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox m_targetTextBox;
		private System.Windows.Forms.ListBox m_filesToFlashListBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox m_autoWriteCheckbox;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem optionsToolStripMenuItem;
		private ToolStripMenuItem flashLegacyG2sToolStripMenuItem;
        private System.ComponentModel.IContainer components = null;
        /****************************************************************/
        /* COMPONENT DESIGNER VARIABLES: END																*/
        /****************************************************************/

        #region METHODS

        #region CONSTRUCTORS
        public MainForm(List<string> argumentList)
        {
            // Controls must exist before Initialize fills the builds list and sets labels.
            InitializeComponent();
            m_argumentList = argumentList;

            Initialize();
            // Only enables the timer; the arguments are processed on its first tick, after the
            // message loop is running.
            StartArgumentListProcessing();
            // Needs originalPackages, which Initialize has just filled.
            autoWriteBetweenDevices = checkAutoWrite();
            m_autoWriteCheckbox.Enabled = autoWriteBetweenDevices;
        }

        /// <summary>
        /// Handles "help" before "download" when both are given. The download path pumps messages
        /// until a verified device puts the form in WaitingForStart or the user closes it, then
        /// flashes the selected build and closes the form so the caller can read
        /// GetReturnApplicationCode.
        /// </summary>
        private void ProcessArgumentList()
        {
			if (m_argumentList.IndexOf(MainForm.STRING_ARG_HELP) != -1)
			{
				ShowApplicationConsole();

				Console.WriteLine();
				Console.WriteLine("\tLightningExeName [help]");
				Console.WriteLine("\t                 [download]");
				Console.WriteLine();
				Console.WriteLine("download:  Download the file(s) embedded in the exe");
				Console.WriteLine("help:      Show this help message");
				Console.WriteLine();
				Console.WriteLine("Press any key to continue...");
				Console.ReadLine();

				CloseApplicationConsole();
			}
			else if (m_argumentList.IndexOf(MainForm.STRING_ARG_DOWNLOAD) != -1)
			{
				// DoEvents lets device-change messages arrive and drive the state machine while
				// this loop waits.
				while ((false == m_isExit) && (m_appState != AppState.WaitingForStart))
				{
					Application.DoEvents();
				}

				// Closing before a device was verified leaves nothing to flash.
				if (m_isExit == false)
				{
					FlashSavanna();
				}

				// If the user closed during flashing, the form is already closing, so Close is not
				// called again.
				if (m_isExit == false)
				{
					this.Close();
				}
			}
        }

        /// <summary>
        /// 0 on success, 1 if flash mode could not be started, 2 if fewer files flashed than the
        /// package holds, 3 if the radio type did not match.
        /// </summary>
        public int GetReturnApplicationCode()
        {
            return (int)m_appError;
        }
        
        private void ShowApplicationConsole()
        {
			// With an empty build name this yields "Lightning Light 2.1.10 Console".
			string appName = MainForm.STRING_APP_NAME + " " + MainForm.APP_VERSION_MAJOR.ToString() + "." + MainForm.APP_VERSION_MINOR.ToString() + "." + MainForm.APP_VERSION_REVISION.ToString();

			if (m_providedBuildName != "")
			{
				appName += " ("  + m_providedBuildName + ")";
			}

			appName += " Console";

			GUIUtil.ShowApplicationConsole(appName);
        }

        private void CloseApplicationConsole()
        {
			GUIUtil.CloseApplicationConsole(true);
        }       

        private void StartArgumentListProcessing()
        {
			this.m_argumentListTimer.Enabled = true;
        }

        /// <summary>
        /// Device-change messages are routed to OnDeviceChange, and every message, including those,
        /// is still passed on to the base window procedure.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            switch (message.Msg)
            {
                case USBDevice.WM_DEVICECHANGE:
                    OnDeviceChange(message);
                    break;

                default:
                    // Let the base class handle the message
                    break;
            }

            base.WndProc(ref message);
        }

        /// <summary>
        /// Sets the flags to their idle values, builds the package lists from the embedded
        /// resources and then attempts the first device detection through EnterStateReady.
        /// </summary>
        private void Initialize()
        {
            m_usbDevice = new USBDeviceSavannaFlash();
            m_isStopped = false;
            m_isExit = false;
            m_appState = AppState.Ready;
			m_getProgressMaxDelegate = new SavannaFlashDLLProxy.ProgressDelegate(GetProgressMax);
			m_showProgressValueDelegate = new SavannaFlashDLLProxy.ProgressDelegate(ShowProgressValue);
            m_notificationHandle = new IntPtr();
			m_appError = Error.NONE;
			m_providedBuildName = "";

			ExtractFlashImageResourceNames();
            SetApplicationTitle();
            EnterStateReady();
        }
        #endregion // CONSTRUCTORS

        #region INIT
        /// <summary>
        /// Returns to Ready, closes any open device and tries to verify a connected one. SetState
        /// clears m_isStopped, then it is set again here, so it ends up cleared only if detection
        /// succeeds and SetState(WaitingForStart) runs; a failed detection leaves the stop flag
        /// set, which makes FlashSavanna skip flashing.
        /// </summary>
        private void EnterStateReady()
        {
            SetState(AppState.Ready);
            m_isStopped = true;

            try
            {
                m_usbDevice.Close();
                AttemptDeviceDetect();
            }
            catch (Exception exception)
            {
				String logString = exception.Message;
				// A failure mentioning the flash DLL is shown as a driver-installation warning;
				// any other exception message is shown as an error.
				if (logString.Contains("SavannaFlashDLL.dll"))
				{
					logString = "It is likely that the MIREVEL USB Flash driver has not been installed." + "\n" +
								"The driver must be installed first before proceeding with flashing.";
					GUIUtil.MessageBoxWarn(STRING_APP_NAME, logString);
				}
				else
				{
					GUIUtil.MessageBoxError(STRING_APP_NAME, logString);
				}
            }
        }

        /// <summary>
        /// Returns true only when the device passed VerifySavanna; on failure the state stays
        /// Ready.
        /// </summary>
        private bool AttemptDeviceDetect()
        {
            bool isDeviceAvailable = false;

            if (VerifySavanna() == true)
            {
                SetState(AppState.WaitingForStart);
                isDeviceAvailable = true;
            }

            return isDeviceAvailable;
        }
		
		/// <summary>
		/// Progress callbacks from FlashFileWCB; DoEvents here keeps the window responsive and lets
		/// Stop and close handlers run while a single file is being flashed.
		/// </summary>
		private void GetProgressMax(int max)
		{
			m_downloadProgressBar.Maximum = max;
			Application.DoEvents();
		}

		private void ShowProgressValue(int value)
		{
			m_downloadProgressBar.Value = value;
			Application.DoEvents();
		}

		/// <summary>
		/// Scans every embedded ".resources" file for keys containing ".jimage" and splits each key
		/// as device/firmware/editor/file. Keys with the same "device - firmware" display text are
		/// merged into one package whose list holds the file names and whose fullList holds the
		/// full keys, in resource order. Example: "Mobile/A/E/x.jimage" and "Mobile/A/E/y.jimage"
		/// make one build "Mobile - A" with files x and y.
		/// </summary>
		private void ExtractFlashImageResourceNames()
		{

			currPackages = new List<Package_Entry>();
            originalPackages = new List<Package_Entry>();
			// Assembly of the executable
			Assembly execAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// Extract the names of all the binary resources attached to the executable
			String[] resourceNames = execAssembly.GetManifestResourceNames();
			foreach (String resName in resourceNames)
			{
				// Check if this is a C# resource file. The C# resource tool is responsible for compiling / creating resource files.
				if (resName.ToLower().Contains(MainForm.APP_STRING_CSHARP_RES_BIN_EXT.ToLower()) == true)
				{
					Stream s = execAssembly.GetManifestResourceStream(resName);
					IResourceReader r = new ResourceReader(s);
					IDictionaryEnumerator d = r.GetEnumerator();
					string entry;
					// Iterate over the entries in the C# resource file (containing flash images) to identify the internal firmware image names
					while (d.MoveNext())
					{
						entry = d.Key.ToString();
						// Check if the name indicates a typical resource image file. This will filter out version, prompt, target, and other 
						// resources formats which can also be embedded in this resource file.
						if (entry.ToLower().Contains(MainForm.APP_STRING_JIMAGE_EXT.ToLower()) == true)
						{
							var tokens = entry.Split('/');
							Package_Entry temp = default(Package_Entry);
							temp.device = tokens[0];
							temp.firmware = tokens[1];
							temp.editor = tokens[2];
							temp.display = temp.device + " - " + temp.firmware;
							// The first image always starts a new package; later ones are looked
							// up by display text among the packages already found.
							if(originalPackages.Count == 0)
                            {
								temp.list = new List<string>();
								temp.list.Add(tokens[3]);
								temp.fullList = new List<string>();
								temp.fullList.Add(entry);
								m_buildsListBox.Items.Add(temp);
								m_buildsListBox.DisplayMember = "display";
								currPackages.Add(temp);
								originalPackages.Add(temp);
							}
                            else
                            {
								var inList = checkIfInPackages(temp.display);
								if(!inList.Item1)
                                {
									temp.list = new List<string>();
									temp.list.Add(tokens[3]);
									temp.fullList = new List<string>();
									temp.fullList.Add(entry);
									m_buildsListBox.Items.Add(temp);
									m_buildsListBox.DisplayMember = "display";
									currPackages.Add(temp);
                                    originalPackages.Add(temp);
                                }
								else
                                {
									// Adds to the lists of the package already stored, so the new
									// file joins that build instead of creating a second entry.
									inList.Item2.list.Add(tokens[3]);
									inList.Item2.fullList.Add(entry);
                                }
							}
							
						}
					}
					r.Close();
					s.Close();
				}
				// packagesArr is assigned before SelectedIndex is set because the
				// SelectedIndexChanged handler reads packagesArr at that index.
				this.packagesArr = currPackages.ToArray();
                if(m_buildsListBox.Items.Count > 0)
                {
					m_buildsListBox.SelectedIndex = 0;
				}
			}
			// Moves the first build whose text contains "kernel" to the top by swapping it with
			// item 0 in both the list box and packagesArr, keeping the two aligned. Example: with
			// items [A, B, Kernel], Kernel swaps with A to give [Kernel, B, A].
			if(m_buildsListBox.Items.Count > 1)
            {
				int kernelIndex = -1;
                for (var i = 0; kernelIndex == -1 && i < m_buildsListBox.Items.Count; i++)
                {
					if (!m_buildsListBox.Items[i].ToString().ToLower().Contains("kernel"))
						continue;
					kernelIndex = i;
				}
				if(kernelIndex != -1)
                {
					var temp = m_buildsListBox.Items[0];
					m_buildsListBox.Items[0] = m_buildsListBox.Items[kernelIndex];
					m_buildsListBox.Items[kernelIndex] = temp;
					packagesArr[kernelIndex] = packagesArr[0];
					packagesArr[0] = (Package_Entry)m_buildsListBox.Items[0];
					// Called directly because the selected index stays 0 after the swap, so the
					// list box would raise no change event to refresh the labels.
					m_buildsListBox_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
		}

		/// <summary>
		/// Finds the entry whose key equals resourceDescription ignoring case, writes its bytes to
		/// fileName and returns true; returns false if no entry matches. The bytes are written in
		/// 102,400-byte blocks, e.g. 250,000 bytes go out as 102,400 + 102,400 + 45,200.
		/// </summary>
		private bool ExtractResourceToFile(string resourceDescription, string fileName)
		{
			bool result = false;
			Assembly execAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			String[] resourceNames = execAssembly.GetManifestResourceNames();
			// Iterate over all binary resources attached to this executable
			foreach(String resName in resourceNames)
			{
				// Check if this is a C# resource file. The C# resource tool is responsible for compiling / creating resource files.
				if (resName.ToLower().Contains(MainForm.APP_STRING_CSHARP_RES_BIN_EXT.ToLower()) == true)
				{
					Stream s = execAssembly.GetManifestResourceStream(resName);
					IResourceReader r = new ResourceReader(s);
					IDictionaryEnumerator d = r.GetEnumerator();
					string entry;
					// Iterate over the entries in the C# resource file (containing flash images)
					while (d.MoveNext())
					{
						entry = d.Key.ToString();
						// Check for the entry corresponding to the original flashimage name
						if (entry.ToLower() == resourceDescription.ToLower())
						{
							byte[] imageBytes = (byte[])d.Value;
							int length = imageBytes.GetLength(0);
							FileStream fileStream = System.IO.File.Create(fileName);
							if (fileStream != null)
							{
								// Extract the entire contents of the flash image into the file specified by the file name in the form of a byte stream
								int blockSize = (1024 * 100); // 100kb chunks
								for (int blockOffset = 0; blockOffset < length; blockOffset += blockSize)
								{
									int writeSize;
									if ((length - blockOffset) < blockSize)
									{
										writeSize = (length - blockOffset);
									}
									else
									{
										writeSize = blockSize;
									}
									fileStream.Write(imageBytes, blockOffset, writeSize);
								}
									
								fileStream.Close();
								result = true;
							}
							else
							{
								result = false;
							}
							break;
						}
					}
					r.Close();
					s.Close();
				}
				// Stops scanning further resource files once the image has been written.
				if (result == true)
				{
					break;
				}
			}
			return result;
		}

		#endregion // INIT

		#region FLASHING
		/// <summary>
		/// Connects, reads the seven-byte reply and returns true only if exactly seven bytes
		/// arrived and each matches the expected constant. Any failure closes the device again, so
		/// a false result never leaves it open.
		/// </summary>
		private bool VerifySavanna()
		{
			bool result = false;
			if (m_usbDevice.Connect() == true)
			{
				var bootInit = new byte[SAVANNA_BOOT_INIT_LENGTH_IN_BYTES];
				int value = m_usbDevice.ReadBlock(ref bootInit, SAVANNA_BOOT_INIT_LENGTH_IN_BYTES);
				if (value == SAVANNA_BOOT_INIT_LENGTH_IN_BYTES)
				{
					result = true;
				}
				else
				{
					result = false;
				}

				// Check the data values themselves
				if (result == true)
				{
					result = (bootInit[0] == SAVANNA_BOOT_INIT_BYTE_0) &&
							 (bootInit[1] == SAVANNA_BOOT_INIT_BYTE_1) &&
							 (bootInit[2] == SAVANNA_BOOT_INIT_BYTE_2) &&
							 (bootInit[3] == SAVANNA_BOOT_INIT_BYTE_3) &&
							 (bootInit[4] == SAVANNA_BOOT_INIT_BYTE_4) &&
							 (bootInit[5] == SAVANNA_BOOT_INIT_BYTE_5) &&
							 (bootInit[6] == SAVANNA_BOOT_INIT_BYTE_6);

					if (result == false)
					{
						System.Console.Error.WriteLine("********** VERIFY SAVANNA UNEXPECTED VALUES " + value + " **********");
					}
				}

				// Close device if initialization failed
				if (result == false)
				{
					m_usbDevice.Close();
				}
			}

			return result;
		}

		/// <summary>
		/// A device reporting POSSIBLE_LEGACY passes for any target; Portable and Portable-G2
		/// targets accept either portable type; every other target needs an exact type match.
		/// </summary>
		private bool IsTargetOK()
		{
			bool result;
			var deviceRadioType = m_usbDevice.GetRadioType();

			if (deviceRadioType == USBDeviceSavannaFlash.RadioType.POSSIBLE_LEGACY)
			{
				result = true;
			}
			else if ((m_targetRadioType == USBDeviceSavannaFlash.RadioType.PORTABLE) || (m_targetRadioType == USBDeviceSavannaFlash.RadioType.PORTABLE_G2))
			{
				result = (deviceRadioType == USBDeviceSavannaFlash.RadioType.PORTABLE) || (deviceRadioType == USBDeviceSavannaFlash.RadioType.PORTABLE_G2);
			}
			else
			{
				result = (deviceRadioType == m_targetRadioType);
			}

			return result;
		}

		/// <summary>
		/// FlashInit must return exactly 1 to count as success.
		/// </summary>
		private bool InitSavannaFlashing()
		{
			bool result;
			var value = m_usbDevice.FlashInit();
			result = (value == 1);
			return result;
		}

		/// <summary>
		/// Flashes every file of the selected build in order. The loop stops early when m_isStopped
		/// is set, and the radio is reset and detection re-run afterwards whether or not flashing
		/// happened. Success requires that the count of files flashed equals the package size: e.g.
		/// with 3 files and 2 flashed, m_appError becomes FLASH_INCOMPLETE and false is returned.
		/// </summary>
		private bool FlashSavanna()
		{
			m_firstTimeFlashing = false;
			flashingRadio = true;
			m_appError = Error.NONE;
			// Auto-write cannot be toggled mid-flash; it is re-enabled at the end according to
			// checkLegacyG2.
			m_autoWriteCheckbox.Enabled = false;
			bool result;
			//Decide if it's the target radiotype
			// A radio that no listed build is for, as auto-write or download can meet, is refused
			// the same way.
			if ((m_buildsListBox.SelectedIndex != -1) && IsTargetOK())
			{
				SetState(AppState.Downloading);
				result = false;
				var numSuccessfulFlashes = 0;

				// A stop flag still set from EnterStateReady (no verified device) skips flashing,
				// leaving the count at 0 so the result is FLASH_INCOMPLETE.
				if (m_isStopped == false)
				{
					// Initialize flashing
					result = InitSavannaFlashing();
					if (result != false)
					{
						Application.DoEvents();
						//Loop through the package
						for (int i = 0; i < packagesArr[m_buildsListBox.SelectedIndex].fullList.Count && !m_isStopped; i++)
						{
							string fileKey = packagesArr[m_buildsListBox.SelectedIndex].fullList[i];
							// The temp file is named after the image's file token, e.g. the temp
							// folder plus "x.jimage".
							String tempFlashImageFileName = System.IO.Path.GetTempPath() + packagesArr[m_buildsListBox.SelectedIndex].list[i];
							if (ExtractResourceToFile(fileKey, tempFlashImageFileName) != false)
							{
								m_currentDownloadLabel.Text = "Currently downloading:  " + fileKey;
								ShowProgressValue(0);
								var value = m_usbDevice.FlashFileWCB(tempFlashImageFileName, m_getProgressMaxDelegate, m_showProgressValueDelegate);
								// FlashFileWCB counts as successful only for a positive return
								// value.
								result = value > 0;
								if (result == true)
								{
									numSuccessfulFlashes++;
								}
								LogEvent("File [" + fileKey + "] was " + (result == true ? "successfully" : "UNSUCCESSFULLY") + " flashed.");
								// Sleep in between each file flash as a means to guarantee no hidden flash errors
								Thread.Sleep(SAVANNA_DELAY_INTER_FLASH_FILE_IN_MS);

								// Remove the temporary image file
								System.IO.File.Delete(tempFlashImageFileName);
							}
							else
							{
								LogEvent("Could not extract file: " + fileKey);
							}

						}
						LogEvent("-----------------------------------------");
					}
					else
					{
						LogEvent("Unable to initialize flash mode.");
						LogEvent("-----------------------------------------");
						m_appError = Error.FLASH_INITIALIZATION;
					}
				}
				var sendReset = m_usbDevice.Reset();
				if (sendReset == false)
				{
					LogEvent("Unable to reset radio.");
					LogEvent("-----------------------------------------");
				}
				// Closes the device and re-runs detection, which can move the state back to
				// WaitingForStart and so enable Start again.
				EnterStateReady();

				if (m_appError == Error.NONE)
				{
					// All files were successful flashed
					if (numSuccessfulFlashes == GetValidFileCount())
					{
						result = true;
					}
					// Some of the files were not successfully flashed.
					// (These is probably a file validation error or stream error).
					else
					{
						m_appError = Error.FLASH_INCOMPLETE;
						result = false;
					}
				}
			}
			else
			{
				GUIUtil.MessageBoxError(STRING_APP_NAME, "The attached radio/device is not a " + m_targetTextBox.Text + ".");
				m_appError = Error.INCOMPATIBLE_TARGET;
				result = false;
			}
			// During the refusal path the state was never changed, so only the checkbox and
			// flashing flag are restored here.
			m_autoWriteCheckbox.Enabled = checkLegacyG2();
			flashingRadio = false;
			return result;
		}

		/// <summary>
		/// The expected success count is the number of full keys in the selected package.
		/// </summary>
		private int GetValidFileCount()
		{
			return packagesArr[m_buildsListBox.SelectedIndex].fullList.Count;
		}
		#endregion // DOWNLOAD

		#region INTERNAL GUI


		/// <summary>
		/// Ready and WaitingForStart both show "Ready", clear the stop flag and reset progress.
		/// Updating the buttons raises the Start button's EnabledChanged handler when its state
		/// flips, which is where auto-write and type filtering run.
		/// </summary>
		private void SetState(AppState appState)
		{
			string statusLabel = "Status:  ";
			m_appState = appState;

			switch (m_appState)
			{
				case AppState.Ready:
				case AppState.WaitingForStart:
					statusLabel += "Ready";
					m_isStopped = false;
					m_downloadProgressBar.Minimum = 0;
					m_downloadProgressBar.Value = 0;
					m_currentDownloadLabel.Text = "Currently downloading:  None";
					break;

				case AppState.Downloading:
					statusLabel += "Downloading...";
					break;

				default:
					break;
			}
			EnableGUIStart();
			EnableGUIStop();
			m_statusLabel.Text = statusLabel;
			Application.DoEvents();
		}

		private void LogEvent(string eventString)
		{
			m_eventLogListBox.Items.Add(eventString);
			// Scrolls so the newest entry is visible.
			m_eventLogListBox.TopIndex = m_eventLogListBox.Items.Count - 1;
			Application.DoEvents();
		}

		private DialogResult PromptOnStop(string decisionString)
		{
			return GUIUtil.MessageBoxDecide(STRING_APP_NAME, "Flash Update is in progress." + decisionString + " ?");
		}

		private void EnableGUIStop()
		{
			m_stopButton.Enabled = (m_appState == AppState.Downloading) ? true : false;
			m_stopButton.Text = "Stop";
		}
		
		private void EnableGUIStart()
		{
			m_startButton.Enabled = (m_appState == AppState.WaitingForStart) ? true : false;
		}

		private void SetApplicationTitle()
		{
            this.Text = string.Format("Radio Flash Update - {0} {1}.{2}.{3}", 
								MainForm.STRING_APP_NAME,
								MainForm.APP_VERSION_MAJOR,
								MainForm.APP_VERSION_MINOR,
								MainForm.APP_VERSION_REVISION,
								m_providedBuildName);

			if (m_providedBuildName != "")
			{
				this.Text += " (" + m_providedBuildName + ")";
			}
		}
		#endregion // INTERNAL GUI

		#region DELEGATES: FORM
		/// <summary>
		/// The icon is read from "logo.ico" relative to the working directory and any load failure
		/// is ignored. Registration for device notifications uses this window's handle, which
		/// exists once the form is shown.
		/// </summary>
		private void OnMainForm_Shown(object sender, EventArgs e)
		{
            try
            {
                this.Icon = new Icon("logo.ico");
            }
            catch (Exception)
            {
            }
            
            m_usbDevice.RegisterForDeviceNotificationsSavannaFlashNoSearch(this.Handle, ref m_notificationHandle);
		}
		/// <summary>
		/// While downloading, closing is cancelled unless the user answers Yes; on Yes the stop and
		/// exit flags are set and the flash loop ends after the current file. In WaitingForStart
		/// the radio is reset before the form closes.
		/// </summary>
		private void OnMainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			switch (m_appState)
			{
				case AppState.Downloading:
					e.Cancel = !(PromptOnStop("Close application") == DialogResult.Yes) ? true : false;
					m_isStopped = !e.Cancel;
					m_isExit = m_isStopped;
					break;

				case AppState.WaitingForStart:
					m_usbDevice.Reset();
					m_isStopped = true;
					m_isExit = true;
					break;

				case AppState.Ready:
				default:
					m_isStopped = true;
					m_isExit = true;
					break;
			}
		}
		#endregion // DELEGATES: FORM

		#region DELEGATES: WINDOWS
		/// <summary>
		/// Only requests a stop; the flash loop sees the flag before its next file, and the button
		/// shows "Pending" until SetState relabels it.
		/// </summary>
		private void OnStopButton_Click(object sender, EventArgs e)
		{
			m_isStopped = true;
			m_stopButton.Enabled = false;
			m_stopButton.Text = "Pending";
			Application.DoEvents();
		}
		#endregion // DELEGATES: WINDOWS

        #region DELEGATES: WINDOWS > DEVICE NOTIFICATIONS
        /// <summary>
        /// OnDeviceChange will be called on user device changes in Windows.
        /// </summary>
        /// <param name="message"></param>
        internal void OnDeviceChange(Message message)
        {
            try
            {
                // Messages that are not device-interface notifications, and devices of other
                // types, are ignored.
                if (USBDevice.IsDeviceInterface(message))
                {
                    USBDevice.DeviceType deviceType = USBDevice.GetDeviceType(message);

                    switch (message.WParam.ToInt32())
                    {
                        case USBDevice.DBT_DEVICEARRIVAL:
                            if (deviceType == USBDevice.DeviceType.SAVANNA_FLASH)
                            {
                                switch (m_appState)
                                {
                                    // Arrival matters only in Ready; EnterStateReady then tries to
                                    // verify the new device.
                                    case AppState.Ready:
                                        EnterStateReady();
                                        break;

                                    case AppState.WaitingForStart:
                                    case AppState.Downloading:
                                        System.Console.Error.WriteLine("Device arrived in state " + m_appState.ToString());
                                        break;

                                    default:
                                        System.Console.Error.WriteLine("Unknown state %d" + m_appState.ToString());
                                        break;
                                }
                            }
                            break;

                        case USBDevice.DBT_DEVICEREMOVECOMPLETE:
                            if (deviceType == USBDevice.DeviceType.SAVANNA_FLASH)
                            {
                                switch (m_appState)
                                {
                                    // Removal in any known state closes the device and returns to
                                    // Ready, which clears a pending start.
                                    case AppState.Ready:
                                    case AppState.WaitingForStart:
                                    case AppState.Downloading:
                                        EnterStateReady();
                                        break;

                                    default:
                                        System.Console.Error.WriteLine("Unknown state " + m_appState.ToString());
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion // DELEGATES: WINDOWS > DEVICE NOTIFICATIONS

        #region DELEGATES: EVENT LOG CONTEXT MENU
        private void OnEventLogClearToolStripMenuItem_Click(object sender, EventArgs e)
        {
			m_eventLogListBox.Items.Clear();
        }
        #endregion // DELEGATES: EVENT LOG CONTEXT MENU
        
        #region DELEGATES: START OPERATION
        /// <summary>
        /// The builds list is locked while flashing because FlashSavanna indexes packagesArr by its
        /// SelectedIndex. Afterwards, without auto-write the full list returns and the next flash
        /// is manual again; with auto-write the list is reset only when each device type has a
        /// single build.
        /// </summary>
        private void OnStartButtonClick(object sender, EventArgs e)
        {
            if(m_buildsListBox.Items.Count > 0)
            {
                m_buildsListBox.Enabled = false;

                FlashSavanna();

				m_buildsListBox.Enabled = true;
				if(m_autoWriteCheckbox.Checked == false)
                {
					resetBuildsList();
					m_firstTimeFlashing = true;
				}
				else if(autoWriteBetweenDevices)
                {
					resetBuildsList();
                }
			}
            else
            {
				GUIUtil.MessageBoxError(STRING_APP_NAME, "There are no supported builds for this device type.");
            }
        }
        #endregion // DELEGATES: START OPERATION
        
        #region DELEGATES: TIMERS
		/// <summary>
		/// Disables itself first so the arguments are processed exactly once.
		/// </summary>
		private void OnArgumentListTimer_Tick(object sender, EventArgs e)
		{
			this.m_argumentListTimer.Enabled = false;
			ProcessArgumentList();
		}
        #endregion // DELEGATES: TIMERS

		#region 3rd Gen GUI and Data
		/// <summary>
		/// Matches on display text only, so two keys with the same device and firmware but
		/// different editor values fall into the first package found. A miss returns false with a
		/// default Package_Entry.
		/// </summary>
		private Tuple<bool, Package_Entry> checkIfInPackages(string newEntrydisplay)
        {
			foreach(Package_Entry p in originalPackages)
            {
				if (newEntrydisplay == p.display)
					return Tuple.Create(true, p);
			}
			return Tuple.Create(false, new Package_Entry());
        }

		/// <summary>
		/// Shows the editor version and files of the selected build and sets the target radio type
		/// from the device name. The array index is cast to RadioType, so "Portable" maps to 0 and
		/// "Portable-G2" to 4; a device name not in the array leaves the previous target in place.
		/// </summary>
		private void m_buildsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			String[] radioTypes = { "Portable", "Mobile", "Control Head", "Handheld Control Head", "Portable-G2" };
			var currPackage = packagesArr[m_buildsListBox.SelectedIndex];
			m_neoVisionVersionLabel.Text = APP_STRING_NEOVISION_LABEL_PREFIX + currPackage.editor;
			m_filesToFlashListBox.Items.Clear();
			foreach (string file in currPackage.list)
			{
				m_filesToFlashListBox.Items.Add(file);
			}
			//set target
			for (int i = 0; i < radioTypes.Length; i++)
			{
				if (currPackage.device == radioTypes[i])
					m_targetRadioType = (USBDeviceSavannaFlash.RadioType)i;
			}
			m_targetTextBox.Text = radioTypes[(int)m_targetRadioType];
		}

		/// <summary>
		/// Rebuilds the builds list from originalPackages, keeping those whose device number from
		/// getRadioType equals the attached radio's type. With the legacy option checked, a
		/// PORTABLE radio also gets Portable-G2 builds. packagesArr is replaced only if at least
		/// one build was added.
		/// </summary>
		private void removeOtherRadioTypes()
        {
			var radioType = m_usbDevice.GetRadioType();
			currPackages.Clear();
			//removes everything in the same displaymember
			m_buildsListBox.Items.Clear();
			foreach (Package_Entry p in originalPackages)
			{
				if (getRadioType(p.device) == (int)radioType)
				{
					m_buildsListBox.Items.Add(p);
					currPackages.Add(p);
					packageChanged = true;
				}
				//if legacy G2
				else if (getRadioType(p.device) == (int)USBDeviceSavannaFlash.RadioType.PORTABLE_G2 && radioType == USBDeviceSavannaFlash.RadioType.PORTABLE)
                {
					//checked flash legacygs
					if(flashLegacyG2sToolStripMenuItem.Checked == true)
                    {
						m_buildsListBox.Items.Add(p);
						currPackages.Add(p);
						packageChanged = true;
					}
				}
			}
			if (packageChanged) packagesArr = currPackages.ToArray();
			if (m_buildsListBox.Items.Count > 0)
			{
				m_buildsListBox.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Restores every build from originalPackages, but only when the list was filtered, and
		/// selects the first so the labels and target follow.
		/// </summary>
		private void resetBuildsList()
        {
			if(packageChanged)
            {
				m_buildsListBox.Items.Clear();
				currPackages.Clear();
				foreach (Package_Entry p in originalPackages)
				{
					currPackages.Add(p);
					m_buildsListBox.Items.Add(p);
				}
				packagesArr = currPackages.ToArray();
			}
			packageChanged = false;
			if (m_buildsListBox.Items.Count > 0)
			{
				m_buildsListBox.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Uses the same 0 to 4 numbering as the radioTypes array in the selection handler; any
		/// other name gives -1, which matches no radio type.
		/// </summary>
		private int getRadioType(String radioType)
        {
			switch (radioType)
			{
				case "Portable":
					return 0;
				case "Mobile":
					return 1;
				case "Control Head":
					return 2;
				case "Handheld Control Head":
					return 3;
				case "Portable-G2":
					return 4;
			}
			return -1;
		}

		/// <summary>
		/// Unchecking restores all builds and makes the next flash manual. If a device is already
		/// waiting, the list is filtered to its type.
		/// </summary>
		private void m_autoWriteCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			if(m_autoWriteCheckbox.Checked == false)
            {
				resetBuildsList();
                m_firstTimeFlashing = true;
            }
            if (m_startButton.Enabled)
            {
				removeOtherRadioTypes();
			}
		}

        /// <summary>
        /// Enabled means a device was just verified. With auto-write on after a first flash, the
        /// device is flashed at once, with the list filtered and restored around it when each type
        /// has a single build; otherwise the list is only filtered. A disable outside of flashing
        /// unchecks auto-write and restores the full list.
        /// </summary>
        private void m_startButton_EnabledChanged(object sender, EventArgs e)
        {
            if (m_startButton.Enabled)
            {
				if (m_autoWriteCheckbox.Checked && (!m_firstTimeFlashing))
				{
                    m_buildsListBox.Enabled = false;

                    if (autoWriteBetweenDevices)
                    {
						removeOtherRadioTypes();
						FlashSavanna();
						resetBuildsList();
					}
					else
					{
						FlashSavanna();
					}

					m_buildsListBox.Enabled = true;
				}
				else
				{
					removeOtherRadioTypes();
				}
				
			}
			else
            {
                if (!flashingRadio)
                {
                    m_autoWriteCheckbox.Checked = false;
                    resetBuildsList();
                }
            }
		}


		private void m_stopButton_EnabledChanged(object sender, EventArgs e)
        {
		}

        /// <summary>
        /// Counts builds per device type and returns false as soon as any type has two or more.
        /// Example: two "Portable" builds give false, so auto-write stays disabled.
        /// </summary>
        private bool checkAutoWrite()
        {
			var deviceAmt = new int[NUM_DOWNLOAD_TYPES];
			foreach (Package_Entry p in originalPackages)
			{
				var deviceString = p.device;
				switch (deviceString)
				{
					case "Portable":
						deviceAmt[0]++;
						break;
					case "Mobile":
						deviceAmt[1]++;
						break;
					case "Control Head":
						deviceAmt[2]++;
						break;
					case "Handheld Control Head":
						deviceAmt[3]++;
						break;
					case "Portable-G2":
						deviceAmt[4]++;
						break;
				}
			}
			for (int i = 0; i < deviceAmt.Length; i++)
			{
				if (deviceAmt[i] > 1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// CheckOnClick has already toggled the item before this runs. packageChanged is forced so
		/// the list is rebuilt in full, then it is re-filtered for a waiting device, since the
		/// option changes which builds a portable radio sees.
		/// </summary>
		private void flashLegacyG2sToolStripMenuItem_Click(object sender, EventArgs e)
		{
			flashingLegacyG2s = flashLegacyG2sToolStripMenuItem.Checked;
			packageChanged = true;
			resetBuildsList();
			if (this.m_appState == AppState.WaitingForStart)
            {
				removeOtherRadioTypes();
            }
			m_autoWriteCheckbox.Enabled = checkLegacyG2();
		}

		/// <summary>
		/// With the legacy option on, auto-write also needs the builds not to include both a
		/// Portable and a Portable-G2 build, because a portable radio would then see both.
		/// </summary>
		private bool checkLegacyG2()
		{
			if (flashLegacyG2sToolStripMenuItem.Checked)
				return checkPortableTypes();
			else return autoWriteBetweenDevices;
		}
		/// <summary>
		/// Returns false when at least one "Portable" and one "Portable-G2" build both exist;
		/// otherwise it returns the one-build-per-type result from startup.
		/// </summary>
		private bool checkPortableTypes()
        {
			var deviceAmt = new int[NUM_DOWNLOAD_TYPES];
			foreach (Package_Entry p in originalPackages)
			{
				var deviceString = p.device;
				switch (deviceString)
				{
					case "Portable":
						deviceAmt[0]++;
						break;
					case "Portable-G2":
						deviceAmt[4]++;
						break;
				}
			}
			for (int i = 0; i < deviceAmt.Length; i++)
			{
				if (deviceAmt[0] > 0 && deviceAmt[4] > 0)
					return false;

			}
			return autoWriteBetweenDevices;
		}


		#endregion

		#region COMPONENT INTERNALS
		/// <summary>
		/// Disposes the designer-created components container along with the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
                                                    /// <summary>
                                                    /// Required method for Designer support - do not modify
                                                    /// the contents of this method with the code editor.
                                                    /// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_currentDownloadLabel = new System.Windows.Forms.Label();
            this.m_downloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_eventLogListBox = new System.Windows.Forms.ListBox();
            this.m_eventLogContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_eventLogClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.m_statusLabel = new System.Windows.Forms.Label();
            this.m_stopButton = new System.Windows.Forms.Button();
            this.m_startButton = new System.Windows.Forms.Button();
            this.m_buildsListBox = new System.Windows.Forms.ListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_argumentListTimer = new System.Windows.Forms.Timer(this.components);
            this.m_neoVisionVersionLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.m_targetTextBox = new System.Windows.Forms.TextBox();
            this.m_filesToFlashListBox = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_autoWriteCheckbox = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flashLegacyG2sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_eventLogContextMenuStrip.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_currentDownloadLabel
            // 
            this.m_currentDownloadLabel.AutoSize = true;
            this.m_currentDownloadLabel.Location = new System.Drawing.Point(12, 196);
            this.m_currentDownloadLabel.Name = "m_currentDownloadLabel";
            this.m_currentDownloadLabel.Size = new System.Drawing.Size(146, 13);
            this.m_currentDownloadLabel.TabIndex = 12;
            this.m_currentDownloadLabel.Text = "Currently downloading:  None";
            // 
            // m_downloadProgressBar
            // 
            this.m_downloadProgressBar.Location = new System.Drawing.Point(12, 212);
            this.m_downloadProgressBar.Name = "m_downloadProgressBar";
            this.m_downloadProgressBar.Size = new System.Drawing.Size(461, 23);
            this.m_downloadProgressBar.TabIndex = 13;
            // 
            // m_eventLogListBox
            // 
            this.m_eventLogListBox.ContextMenuStrip = this.m_eventLogContextMenuStrip;
            this.m_eventLogListBox.FormattingEnabled = true;
            this.m_eventLogListBox.Location = new System.Drawing.Point(12, 267);
            this.m_eventLogListBox.Name = "m_eventLogListBox";
            this.m_eventLogListBox.Size = new System.Drawing.Size(462, 95);
            this.m_eventLogListBox.TabIndex = 10;
            // 
            // m_eventLogContextMenuStrip
            // 
            this.m_eventLogContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.m_eventLogContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_eventLogClearToolStripMenuItem});
            this.m_eventLogContextMenuStrip.Name = "m_eventLogContextMenuStrip";
            this.m_eventLogContextMenuStrip.Size = new System.Drawing.Size(102, 26);
            // 
            // m_eventLogClearToolStripMenuItem
            // 
            this.m_eventLogClearToolStripMenuItem.Name = "m_eventLogClearToolStripMenuItem";
            this.m_eventLogClearToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.m_eventLogClearToolStripMenuItem.Text = "Clear";
            this.m_eventLogClearToolStripMenuItem.Click += new System.EventHandler(this.OnEventLogClearToolStripMenuItem_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 251);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Event Log:";
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.AutoSize = true;
            this.m_statusLabel.Location = new System.Drawing.Point(12, 387);
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Size = new System.Drawing.Size(77, 13);
            this.m_statusLabel.TabIndex = 17;
            this.m_statusLabel.Text = "Status:  Ready";
            // 
            // m_stopButton
            // 
            this.m_stopButton.Location = new System.Drawing.Point(398, 378);
            this.m_stopButton.Name = "m_stopButton";
            this.m_stopButton.Size = new System.Drawing.Size(75, 23);
            this.m_stopButton.TabIndex = 11;
            this.m_stopButton.Text = "Stop";
            this.m_stopButton.UseVisualStyleBackColor = true;
            this.m_stopButton.EnabledChanged += new System.EventHandler(this.m_stopButton_EnabledChanged);
            this.m_stopButton.Click += new System.EventHandler(this.OnStopButton_Click);
            // 
            // m_startButton
            // 
            this.m_startButton.Location = new System.Drawing.Point(317, 378);
            this.m_startButton.Name = "m_startButton";
            this.m_startButton.Size = new System.Drawing.Size(75, 23);
            this.m_startButton.TabIndex = 18;
            this.m_startButton.Text = "Start";
            this.m_startButton.UseVisualStyleBackColor = true;
            this.m_startButton.EnabledChanged += new System.EventHandler(this.m_startButton_EnabledChanged);
            this.m_startButton.Click += new System.EventHandler(this.OnStartButtonClick);
            // 
            // m_buildsListBox
            // 
            this.m_buildsListBox.ContextMenuStrip = this.m_eventLogContextMenuStrip;
            this.m_buildsListBox.FormattingEnabled = true;
            this.m_buildsListBox.Location = new System.Drawing.Point(12, 73);
            this.m_buildsListBox.Name = "m_buildsListBox";
            this.m_buildsListBox.Size = new System.Drawing.Size(218, 108);
            this.m_buildsListBox.TabIndex = 32;
            this.m_buildsListBox.SelectedIndexChanged += new System.EventHandler(this.m_buildsListBox_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 57);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 13);
            this.label7.TabIndex = 33;
            this.label7.Text = "Builds:";
            // 
            // m_argumentListTimer
            // 
            this.m_argumentListTimer.Tick += new System.EventHandler(this.OnArgumentListTimer_Tick);
            // 
            // m_neoVisionVersionLabel
            // 
            this.m_neoVisionVersionLabel.AutoSize = true;
            this.m_neoVisionVersionLabel.Location = new System.Drawing.Point(12, 38);
            this.m_neoVisionVersionLabel.Name = "m_neoVisionVersionLabel";
            this.m_neoVisionVersionLabel.Size = new System.Drawing.Size(194, 13);
            this.m_neoVisionVersionLabel.TabIndex = 34;
            this.m_neoVisionVersionLabel.Text = "Editor version associated with this build:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(278, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Target:";
            // 
            // m_targetTextBox
            // 
            this.m_targetTextBox.Location = new System.Drawing.Point(339, 31);
            this.m_targetTextBox.Name = "m_targetTextBox";
            this.m_targetTextBox.ReadOnly = true;
            this.m_targetTextBox.Size = new System.Drawing.Size(135, 20);
            this.m_targetTextBox.TabIndex = 36;
            this.m_targetTextBox.Text = "Handheld Control Head";
            this.m_targetTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // m_filesToFlashListBox
            // 
            this.m_filesToFlashListBox.ContextMenuStrip = this.m_eventLogContextMenuStrip;
            this.m_filesToFlashListBox.FormattingEnabled = true;
            this.m_filesToFlashListBox.Location = new System.Drawing.Point(256, 73);
            this.m_filesToFlashListBox.Name = "m_filesToFlashListBox";
            this.m_filesToFlashListBox.Size = new System.Drawing.Size(218, 108);
            this.m_filesToFlashListBox.TabIndex = 37;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(254, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "Files to Flash:";
            // 
            // m_autoWriteCheckbox
            // 
            this.m_autoWriteCheckbox.AutoSize = true;
            this.m_autoWriteCheckbox.Location = new System.Drawing.Point(220, 382);
            this.m_autoWriteCheckbox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.m_autoWriteCheckbox.Name = "m_autoWriteCheckbox";
            this.m_autoWriteCheckbox.Size = new System.Drawing.Size(76, 17);
            this.m_autoWriteCheckbox.TabIndex = 39;
            this.m_autoWriteCheckbox.Text = "Auto-Write";
            this.m_autoWriteCheckbox.UseVisualStyleBackColor = true;
            this.m_autoWriteCheckbox.CheckedChanged += new System.EventHandler(this.m_autoWriteCheckbox_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(484, 24);
            this.menuStrip1.TabIndex = 40;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flashLegacyG2sToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // flashLegacyG2sToolStripMenuItem
            // 
            this.flashLegacyG2sToolStripMenuItem.CheckOnClick = true;
            this.flashLegacyG2sToolStripMenuItem.Name = "flashLegacyG2sToolStripMenuItem";
            this.flashLegacyG2sToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.flashLegacyG2sToolStripMenuItem.Text = "Flash <5.5.0c KNG2\'s";
            this.flashLegacyG2sToolStripMenuItem.Click += new System.EventHandler(this.flashLegacyG2sToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 410);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.m_autoWriteCheckbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_filesToFlashListBox);
            this.Controls.Add(this.m_targetTextBox);
            this.Controls.Add(this.m_neoVisionVersionLabel);
            this.Controls.Add(this.m_startButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_stopButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.m_statusLabel);
            this.Controls.Add(this.m_buildsListBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_eventLogListBox);
            this.Controls.Add(this.m_downloadProgressBar);
            this.Controls.Add(this.m_currentDownloadLabel);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Radio Flash Update - Lightning Light 1.0.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnMainForm_FormClosing);
            this.Shown += new System.EventHandler(this.OnMainForm_Shown);
            this.m_eventLogContextMenuStrip.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
                        #endregion // Windows Form Designer generated code
		#endregion // COMPONENT INTERNALS

        #endregion // METHODS
    }
}
