// STAND-IN: takes the place of the maker's wrapper of the Savanna radio's driver DLL, which is not
// on this machine. It holds only the progress callback type that MainForm hands to FlashFileWCB.

namespace SavannaFlashDLLWrapper
{
	public class SavannaFlashDLLProxy
	{
		/// <summary>
		/// Called by a file write, first with the image size and then with the bytes written so far.
		/// </summary>
		public delegate void ProgressDelegate(int value);
	}
}
