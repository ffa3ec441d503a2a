using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Diagnostics;

namespace Common.GUI
{
	/// <summary>
	/// General utilities for performing typical GUI tasks.
	/// </summary>
	public class GUIUtil
	{
		/// <summary>
		/// Allocates a new console for the calling process.
		/// </summary>
		/// <returns>true if a console window has been allocated.</returns>
		[DllImport("kernel32.dll", SetLastError = true)]
	    static extern bool AllocConsole();

		/// <summary>
		/// Frees the console.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		static extern bool FreeConsole();
		
		/// <summary>
		/// Attaches to a console.
		/// </summary>
		/// <param name="dwProcessId">process identifier of the process with which to attach the console</param>
		/// <returns>true if able to attach the console</returns>
	    [DllImport("kernel32", SetLastError = true)]
	    static extern bool AttachConsole(int dwProcessId);
		
		/// <summary>
		/// Retrieves a handle to the foreground window (the window with which the user is currently working).
		/// </summary>
		/// <returns>window handle to foreground window</returns>
		[DllImport("user32.dll")]
		static extern IntPtr GetForegroundWindow();
		
		/// <summary>
		/// Retrieves the identifier of the process that created the window
		/// </summary>
		/// <param name="hWnd">window handle</param>
		/// <param name="lpdwProcessId">process identifier</param>
		/// <returns>window thread id</returns>
		[DllImport("user32.dll", SetLastError = true)]
		static extern uint GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
		
		/// <summary>
		/// Causes the header of each page to appear in color if it is selected.
		/// </summary>
		/// <param name="containingControl">tab control that contains the header</param>
		public static void SetTabControlHeaderColor(Control containingControl)
		{
			if (containingControl is TabControl) {
				TabControl tabControl = (TabControl) containingControl;
				// Owner drawing is required, or the DrawItem handler is never raised.
				tabControl.DrawMode = TabDrawMode.OwnerDrawFixed;
				// Calling this twice on the same control subscribes the handler twice, and each
				// tab is then painted twice.
				tabControl.DrawItem += new DrawItemEventHandler(TabControlDrawItem);
			}
			foreach (Control control in containingControl.Controls) {
				// Only group boxes, tab controls and tab pages are searched. A tab control nested
				// inside a Panel or other container is not reached.
				if (control is GroupBox || control is TabControl || control is TabPage) {
					SetTabControlHeaderColor(control);
				}
			}
		}
		
		/// <summary>
		/// Paints a page header in color if it is selected.
		/// </summary>
		/// <param name="sender">control firing the event</param>
		/// <param name="e">event arguments</param>
		private static void TabControlDrawItem(Object sender, DrawItemEventArgs e)
		{
			Color color1 = Color.White;
			Color color2 = SystemColors.Highlight;
			// Get the item from the collection.
			TabControl tabControl = (TabControl)sender;
			// e.Index is used directly as the page index, so this handler only suits controls
			// whose pages map one-to-one to the draw items.
			TabPage _tabPage = tabControl.TabPages[e.Index];
			// Get the real bounds for the tab rectangle.
			Rectangle _tabBounds = tabControl.GetTabRect(e.Index);
			// Define a color and colored brush
			SolidBrush brush1 = new SolidBrush(color1);
			SolidBrush brush2 = new SolidBrush(color2);
			// Define a string format for drawing
			StringFormat strFormat = new StringFormat(StringFormatFlags.NoWrap);
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;
			// The selected tab swaps the two colours, giving highlight fill and white text, and is
			// inflated by 2 pixels on each side to cover the normal tab border.
			if (Convert.ToBoolean(e.State & DrawItemState.Selected)) {
				// Fill the background of the select tab
				brush1.Color = color2;
				brush2.Color = color1;
				_tabBounds.Inflate(2, 2);
			} 
			if (tabControl.Alignment == TabAlignment.Left ||
			    tabControl.Alignment == TabAlignment.Right) {
				// We need to adjust the rotation of the text here
				float rotation;
				if (tabControl.Alignment == TabAlignment.Left) {
					rotation = 270F;
				} else {
					rotation = 90f;
				}
				// The midpoint uses integer division, so an odd width or height loses half a
				// pixel.
				PointF pt = new PointF(_tabBounds.Left + _tabBounds.Width / 2,
				                       _tabBounds.Top + _tabBounds.Height / 2);
				// The origin moves to the tab centre before rotating, so the text turns about its
				// own midpoint instead of the control's corner.
				e.Graphics.TranslateTransform(pt.X, pt.Y);
				e.Graphics.RotateTransform(rotation);
				// After the rotation, width and height swap roles. The rectangle is re-centred on
				// the new origin, so a 60x20 tab becomes (-10,-30,20,60).
				_tabBounds = new Rectangle(-_tabBounds.Height / 2,
				                           -_tabBounds.Width / 2,
				                           _tabBounds.Height, _tabBounds.Width);
			}
			// Draw the selection background
			e.Graphics.FillRectangle(brush1, _tabBounds);
			// Draw the tab text
			e.Graphics.DrawString(_tabPage.Text, e.Font, brush2, _tabBounds,
			                      strFormat);
			// The transform must be reset before returning, because the same Graphics draws the
			// remaining tabs.
			e.Graphics.ResetTransform();
			// Cleanup
			brush1.Dispose();
			brush2.Dispose();
			strFormat.Dispose();
		}
		
		/// <summary>
		/// Causes the headers of all containing group boxes to appear highlighted.
		/// </summary>
		/// <param name="containingControl">control that contains the group box(es)</param>
		public static void SetGroupBoxHeaderColor(Control containingControl)
		{
			DoSetGroupBoxHeaderColor(containingControl, SystemColors.Highlight, SystemColors.ControlText);
		}
		
		/// <summary>
		/// Hilights (using the specified color), the headers of all containing group boxes.
		/// </summary>
		/// <param name="containingControl">control that contains the group box(es)</param>
		/// <param name="color">color to highlight the group box headers with</param>
		public static void SetGroupBoxHeaderColor(Control containingControl, Color color)
		{
			// The caller's own ForeColor is used as the colour for non-container children.
			DoSetGroupBoxHeaderColor(containingControl, color, containingControl.ForeColor);
		}

		/// <summary>
		/// Causes the headers of all containing group boxes to appear in the specified color.
		/// </summary>
		/// <param name="containingControl">control that contains the group box(es)</param>
		private static void DoSetGroupBoxHeaderColor(Control containingControl, Color color, Color originalColor)
		{
			if (containingControl is GroupBox) {
				containingControl.ForeColor = color;
			}
			// Children that are not containers are reset to originalColor, because setting a group
			// box ForeColor would otherwise pass on to its labels and other controls through
			// ambient colour.
			foreach (Control control in containingControl.Controls) {
				if (control is GroupBox || control is TabControl || control is TabPage) {
					DoSetGroupBoxHeaderColor(control, color, originalColor);
				} else {
					control.ForeColor = originalColor;
				}
			}
		}
		
		/// <summary>
		/// Displays a message box with an (i) info icon.
		/// </summary>
		/// <param name="caption">application name</param>
		/// <param name="text">message text to display in pop-up window</param>
		public static void MessageBoxInfo(string caption, string text)
		{
			MessageBox.Show(text,
			                caption,
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Asterisk,
			                MessageBoxDefaultButton.Button1);
		}
		
		/// <summary>
		/// Displays a message box with a (?) info icon.
		/// </summary>
		/// <param name="caption">application name</param>
		/// <param name="text">message text to display in pop-up window</param>
		/// <returns>dialog result (<see cref="System.Windows.Forms.DialogResult">System.Windows.Forms.DialogResult</see>)</returns>
		public static DialogResult MessageBoxDecide(string caption, string text)
		{
			return MessageBox.Show(text,
			                caption,
			                MessageBoxButtons.YesNoCancel,
			                MessageBoxIcon.Question,
			                MessageBoxDefaultButton.Button1);
		}
		
		/// <summary>
		/// Displays a message box with a (?) info icon requiring simply a 'yes' or 'no' as a response.
		/// </summary>
		/// <param name="caption">application name</param>
		/// <param name="text">message text to display in pop-up window</param>
		/// <returns>dialog result (<see cref="System.Windows.Forms.DialogResult">System.Windows.Forms.DialogResult</see>)</returns>
		public static DialogResult MessageBoxDecideYesNo(string caption, string text)
		{
			return MessageBox.Show(text,
			                caption,
			                MessageBoxButtons.YesNo,
			                MessageBoxIcon.Question,
			                MessageBoxDefaultButton.Button1);
		}
		
		/// <summary>
		/// Displays a message box with a (!) warning icon.
		/// </summary>
		/// <param name="caption">application name</param>
		/// <param name="text">message text to display in pop-up window</param>
		public static void MessageBoxWarn(string caption, string text)
		{
			MessageBox.Show(text,
			                caption,
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Warning,
			                MessageBoxDefaultButton.Button1);
		}
		
		/// <summary>
		/// Displays a message box with a (x) error icon.
		/// </summary>
		/// <param name="caption">application name</param>
		/// <param name="text">message text to display in pop-up window</param>
		public static void MessageBoxError(string caption, string text)
		{
			MessageBox.Show(text,
			                caption,
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Error,
			                MessageBoxDefaultButton.Button1);
		}
		
		/// <summary>
		/// Displays a message box with an (i) info icon.
		/// </summary>
		/// <param name="appNameVersionString">application name and version number</param>
		/// <param name="description">description of the application</param>
		/// <param name="companyName">name of the company</param>
		public static void SimpleAboutBox(string appNameVersionString, string description, string companyName)
		{
			MessageBoxInfo("About " + appNameVersionString,
			               description + "\n\n" +
			               companyName + " " +
			               DateTime.Today.Year + ".  All rights reserved.");
		}
		
		/// <summary>
		/// Enables/disables low-level column header sorting of a data grid view.
		/// </summary>
		/// <param name="dataGridView">data grid view to enable/disable sorting on</param>
		/// <param name="isEnabled">true to enable the sort</param>
		public static void EnableDataGridViewSort(DataGridView dataGridView, bool isEnabled)
		{
			for (int i=0; i<dataGridView.Columns.Count; i++) {
				// NotSortable also hides the sort glyph and ignores header clicks; Automatic sorts
				// by cell value.
				dataGridView.Columns[i].SortMode = (isEnabled ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable);
			}
		}
		
		/// <summary>
		/// Displays an incremental number on the gray row header of a data grid view.
		/// </summary>
		/// <param name="dataGridView">data grid view to number rows of</param>
		public static void NumberDataGridViewRows(DataGridView dataGridView)
		{
			for (int i=0; i<dataGridView.Rows.Count; i++) {
				dataGridView.Rows[i].HeaderCell.Value = (i + 1).ToString();
			}
		}
		
		/// <summary>
		/// Committs all changes in a data grid view.
		/// </summary>
		/// <param name="dataGridView">data grid view to commit changes to</param>
		public static void CommitDataGridViewChanges(DataGridView dataGridView)
		{
			// Only the cell currently being edited is committed. Any validation error is reported
			// through the grid's DataError event.
			dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}
		
		/// <summary>
		/// Purges duplicate/partial-duplicate rows.
		/// </summary>
		/// <param name="dataGridView">data grid view to purge</param>
		/// <param name="startColumn">inclusive column number on which to start the comparison</param>
		/// <param name="endColumn">inclusive column number on which to end the comparison</param>
		/// <param name="isAnyColumnMatching">
		///		true if any column must match for the row to be erased;
		///		false if all columns must match for the row to be erased
		/// </param>
		public static void PurgeDataGridView(DataGridView dataGridView, int startColumn, int endColumn, bool isAnyColumnMatching)
		{
			// just in case
			GUIUtil.CommitDataGridViewChanges(dataGridView);
			
			// loop through rows to purge
			for (int thisIndex = 0; thisIndex < dataGridView.Rows.Count; thisIndex++) {
				DataGridViewRow thisRow = dataGridView.Rows[thisIndex];
				DataGridViewRow compRow;
				// The flag is set by any later row that matches, and it is never reset inside the
				// inner loop, so the first match decides the removal.
				bool isErase = false;	// need to erase row flag
				
				// loop through all comparison rows starting at the record just after this one.
				for (int compIndex = thisIndex + 1; compIndex < dataGridView.Rows.Count; compIndex++) {
					compRow = dataGridView.Rows[compIndex];
					
					// if doing the 'any' comparison, that's >= 0 columns matched
					if (isAnyColumnMatching) {
						// With the 'any' rule a single equal column is enough. Two rows that both
						// have empty or null cells in one compared column count as duplicates.
						bool isAnyColumnMatched = false;
						
						// do any of the specified columns match
						for (int cellIndex = startColumn; cellIndex <= endColumn && !isAnyColumnMatched; cellIndex++) {
							string thisString;
							string compString;
							// A null cell compares as an empty string, and other values are
							// compared by their trimmed text, so "5" and " 5 " match and null
							// matches "".
							if (thisRow.Cells[cellIndex].Value == null) {
								thisString = "";
							} else {
								thisString = thisRow.Cells[cellIndex].Value.ToString().Trim();
							}
							if (compRow.Cells[cellIndex].Value == null) {
								compString = "";
							} else {
								compString = compRow.Cells[cellIndex].Value.ToString().Trim();
							}
							if ((thisString) == (compString)) {
								isAnyColumnMatched = true;
							}
						}
						
						// have to erase the row if any of the columns are matching
						if (isAnyColumnMatched) {
							isErase = true;
						}
						
					// if doing the 'all' comparison, that's == range columns matched
					} else {
						// This starts true, so an empty column range counts as a full match.
						bool isAllColumnsMatched = true;
						for (int cellIndex = startColumn; cellIndex <= endColumn && isAllColumnsMatched; cellIndex++) {
							string thisString;
							string compString;
							if (thisRow.Cells[cellIndex].Value == null) {
								thisString = "";
							} else {
								thisString = thisRow.Cells[cellIndex].Value.ToString().Trim();
							}
							if (compRow.Cells[cellIndex].Value == null) {
								compString = "";
							} else {
								compString = compRow.Cells[cellIndex].Value.ToString().Trim();
							}
							if ((thisString) != (compString)) {
								isAllColumnsMatched = false;
							}
						}
						
						// have to erase the row if all of the column are matching
						if (isAllColumnsMatched) {
							isErase = true;
						}
					}
					
					// if we have row(s) to purge, then purge it/them and decrement the index accordingly.
					if (isErase) {
						// Only the earlier row of a matching pair is removed, so the last
						// occurrence survives. Decrementing the index makes the outer loop revisit
						// the same position, which now holds the row that followed, and the break
						// stops comparing against a row that no longer exists.
						dataGridView.Rows.RemoveAt(thisIndex);
						thisIndex--;
						break;
					}
				}
			}
			
			// renumber the rows
			for (int i = 0; i < dataGridView.Rows.Count; i++) {
				// The same numbering as NumberDataGridViewRows, redone here because removals shift
				// the row positions.
				dataGridView.Rows[i].HeaderCell.Value = (i + 1).ToString();
			}
		}
		
		/// <summary>
		/// Adds a split container inside another control, adds two controls to it, and returns it.
		/// </summary>
		/// <param name="splitContainerOwner">owning control for the split container</param>
		/// <param name="control1">control to place inside top/left split container</param>
		/// <param name="control2">control to place inside bottom/right split container</param>
		/// <param name="orientation">Horizontal if top/bottom, vertical if left/right</param>
		/// <returns>split container</returns>
		public static SplitContainer AddSplitContainer(Control splitContainerOwner, Control control1, Control control2, Orientation orientation)
		{
			SplitContainer splitContainer = new SplitContainer();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			
			// The container is added to the owner and docked while layout is suspended, so there
			// is only one layout pass when it resumes.
			splitContainerOwner.Controls.Add(splitContainer);
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Orientation = orientation;
			
			control1.Dock = DockStyle.Fill;
			splitContainer.Panel1.Controls.Add(control1);
			control2.Dock = DockStyle.Fill;
			splitContainer.Panel2.Controls.Add(control2);
			
			// ResumeLayout(false) does not force an immediate layout; the pending layout happens
			// when the owner next lays out.
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			
			return splitContainer;
		}
		
		/// <summary>
		/// Enables/disables tab pages collection in a tab page.
		/// </summary>
		/// <param name="tabControl">tab control containing tab pages collection</param>
		/// <param name="isEnabled">true to enable, false to disable</param>
		public static void EnableTabControl(TabControl tabControl, bool isEnabled)
		{
			for (int i = 0; i < tabControl.TabPages.Count; i++) {
				EnableControl(tabControl.TabPages[i], isEnabled);
			}
		}
		
		/// <summary>
		/// Enables/disables controls in a control.
		/// </summary>
		/// <param name="containingControl">control containing controls</param>
		/// <param name="isEnabled">true to enable, false to disable</param>
		public static void EnableControl(Control containingControl, bool isEnabled)
		{
			foreach (Control control in containingControl.Controls) {
				// Only leaf controls are toggled. Containers stay enabled themselves, so their
				// children can be switched on and off independently.
				if (control.Controls.Count == 0) {
					control.Enabled = isEnabled;
				} else {
					EnableControl(control, isEnabled);
				}
			}
		}
		
		/// <summary>
		/// Shows a command-line console window.
		/// </summary>
		/// <param name="applicationDescription">application description to display</param>
		public static void ShowApplicationConsole(string applicationDescription)
		{
			// get the calling process
			int processId;
			IntPtr windowPointer = GetForegroundWindow();
			// The process is taken from whichever window is in front, which is not necessarily
			// this process.
			GetWindowThreadProcessId(windowPointer, out processId);
			Process process = Process.GetProcessById(processId);
			
			// if calling app is a command-line console, then just attach it, else create a new console
			if (process.ProcessName == "cmd") {
				AttachConsole(process.Id);
			} else {
				AllocConsole();
			}
			Console.WriteLine();
			Console.WriteLine(applicationDescription);
			Console.WriteLine();
		}
		
		/// <summary>
		/// Closes a command-line console window and exits the application.
		/// </summary>
		/// <param name="isExitingApplicationOnClose">if true, then will exit the application</param>
		public static void CloseApplicationConsole(bool isExitingApplicationOnClose)
		{
			// Application.Exit only closes the message loop. Code after a call to this method
			// still runs.
			FreeConsole();
			if (isExitingApplicationOnClose) {
				Application.Exit();
			}
		}

		/// <summary>
		/// Computes the total vertical size of a control that overlaps another (rests directly above it).
		/// </summary>
		/// <param name="overlappingControl">control that is overlapping</param>
		/// <param name="overlappedControl">control that is being overlapped by the first control</param>
		/// <returns>total vertical size</returns>
		/// <remarks>
		/// Useful if you want to toggle a control on and off and have the
		/// size of the interface change accordingly (i.e. resize the form
		/// containing the overlapping and overlapped controls as the sum
		/// of that value and the other controls/GUI padding).
		/// </remarks>
		public static Size MakeVertOverlappingSize(Control overlappingControl, Control overlappedControl)
		{
			// The result is the height of the first control, plus the gap between the two
			// controls, plus the height of the second. For example, the first at y=10 with height
			// 50, and the second at y=70 with height 30, gives 50+10+30=90. A negative gap, where
			// the controls overlap, reduces the total.
			return new Size(overlappingControl.Size.Width,
			                overlappingControl.Size.Height +
			                overlappedControl.Size.Height +
			                (overlappedControl.Location.Y - (overlappingControl.Location.Y + overlappingControl.Size.Height)));
		}
		
		/// <summary>
		/// Computes the total horizontal size of a control that overlaps another (is to the left of it).
		/// </summary>
		/// <param name="overlappingControl">control that is overlapping</param>
		/// <param name="overlappedControl">control that is being overlapped by the first control</param>
		/// <returns>total horizontal size</returns>
		/// <remarks>
		/// Useful if you want to toggle a control on and off and have the
		/// size of the interface change accordingly (i.e. resize the form
		/// containing the overlapping and overlapped controls as the sum
		/// of that value and the other controls/GUI padding).
		/// </remarks>
		public static Size MakeHorizOverlappingSize(Control overlappingControl, Control overlappedControl)
		{
			// This is the horizontal counterpart of the vertical version: the width of the first
			// control, plus the gap, plus the width of the second, keeping the height of the first
			// control.
			return new Size(overlappingControl.Size.Width +
			                overlappedControl.Size.Width +
			                (overlappedControl.Location.X - (overlappingControl.Location.X + overlappingControl.Size.Width)), overlappingControl.Size.Height);
		}
	}
}
