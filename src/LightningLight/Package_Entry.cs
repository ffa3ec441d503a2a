using System.Collections.Generic;

namespace LightningLight
{
	/// <summary>
	/// One build embedded in the exe, made of the resource entries "device/firmware/editor/file.jimage"
	/// that share their device and firmware.
	/// </summary>
	public struct Package_Entry
	{
		public string			device;			// Target device, e.g. "Portable"
		public string			firmware;		// Firmware version of the build
		public string			editor;			// Editor version associated with the build
		public string			display;		// "device - firmware", as the builds list shows it
		public List<string>		list;			// File names, as the files to flash list shows them
		public List<string>		fullList;		// Resource keys of the same files, in the same order

		/// <summary>
		/// The builds list shows this text, since display is a field and not a property.
		/// </summary>
		public override string ToString()
		{
			return display;
		}
	}
}
