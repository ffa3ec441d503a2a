/*
 * Pins down GUIUtil helpers on controls that are never shown: purging grid rows, colouring group
 * box and tab headers, enabling leaf controls, and adding two controls' sizes and the gap between
 * them.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common.GUI;
using Xunit;

namespace LightningLight.Tests
{
	public class GUIUtilTests
	{
		/// <summary>
		/// AllowUserToAddRows is off, so the grid has no trailing new row for Cells to list.
		/// </summary>
		private static DataGridView Grid(params object[][] rows)
		{
			DataGridView grid = new DataGridView();
			grid.AllowUserToAddRows = false;
			grid.Columns.Add("a", "a");
			grid.Columns.Add("b", "b");
			foreach (object[] row in rows)
			{
				grid.Rows.Add(row);
			}
			return grid;
		}

		private static string[] Cells(DataGridView grid)
		{
			return grid.Rows.Cast<DataGridViewRow>().Select(row => row.HeaderCell.Value + ":" + row.Cells[0].Value + "|" + row.Cells[1].Value).ToArray();
		}

		[Fact]
		public void PurgeWithAnyColumnMatchingKeepsTheLaterOfRowsSharingOneTrimmedCell()
		{
			DataGridView grid = Grid(new object[] { "a", "1" }, new object[] { " a ", "2" }, new object[] { null, "3" }, new object[] { "", "4" });

			// Rows 1 and 2 trim to the same a, and rows 3 and 4 trim to empty, with null counting
			// as empty. Rows 2 and 4 remain untrimmed, with headers renumbered 1 and 2.
			GUIUtil.PurgeDataGridView(grid, 0, 1, true);

			Assert.Equal(new[] { "1: a |2", "2:|4" }, Cells(grid));
		}

		[Fact]
		public void PurgeWithAllColumnsMatchingRemovesOnlyRowsEqualInEveryColumn()
		{
			DataGridView grid = Grid(new object[] { "a", "1" }, new object[] { "a", "2" }, new object[] { " a", "1 " }, new object[] { null, "x" }, new object[] { "", "x" });

			// Only a,1 and ' a','1 ' match in both trimmed columns, so the earlier one goes. The
			// null and empty rows also match, leaving one row with an empty first cell.
			GUIUtil.PurgeDataGridView(grid, 0, 1, false);

			Assert.Equal(new[] { "1:a|2", "2: a|1 ", "3:|x" }, Cells(grid));
		}

		[Fact]
		public void GroupBoxHeadersAreColouredAndTheirOtherChildrenReset()
		{
			Panel panel = new Panel();
			panel.ForeColor = Color.Blue;
			GroupBox outer = new GroupBox();
			GroupBox inner = new GroupBox();
			Label label = new Label();
			label.ForeColor = Color.Green;
			inner.Controls.Add(label);
			outer.Controls.Add(inner);
			panel.Controls.Add(outer);

			GUIUtil.SetGroupBoxHeaderColor(panel, Color.Red);

			Assert.Equal(Color.Red, outer.ForeColor);
			Assert.Equal(Color.Red, inner.ForeColor);
			// The label takes the panel's Blue, neither its own Green nor its group box's Red.
			Assert.Equal(Color.Blue, label.ForeColor);
		}

		[Fact]
		public void TabControlInsideAGroupBoxIsOwnerDrawn()
		{
			Panel panel = new Panel();
			GroupBox groupBox = new GroupBox();
			TabControl tabControl = new TabControl();
			groupBox.Controls.Add(tabControl);
			panel.Controls.Add(groupBox);

			GUIUtil.SetTabControlHeaderColor(panel);

			Assert.Equal(TabDrawMode.OwnerDrawFixed, tabControl.DrawMode);
		}

		[Fact]
		public void EnablingSwitchesLeafControlsOnly()
		{
			Panel panel = new Panel();
			Button button = new Button();
			GroupBox groupBox = new GroupBox();
			CheckBox checkBox = new CheckBox();
			groupBox.Controls.Add(checkBox);
			panel.Controls.Add(button);
			panel.Controls.Add(groupBox);
			TabControl tabControl = new TabControl();
			TabPage tabPage = new TabPage();
			Label label = new Label();
			tabPage.Controls.Add(label);
			tabControl.TabPages.Add(tabPage);

			GUIUtil.EnableControl(panel, false);
			GUIUtil.EnableTabControl(tabControl, false);

			Assert.False(button.Enabled);
			Assert.False(checkBox.Enabled);
			// Enabled reads false under a disabled parent, so the group box staying enabled shows
			// the check box was switched itself.
			Assert.True(groupBox.Enabled);
			Assert.False(label.Enabled);
			Assert.True(tabPage.Enabled);
		}

		[Fact]
		public void OverlappingSizesAddTheGapBetweenTheControls()
		{
			Label first = new Label();
			first.Bounds = new Rectangle(10, 10, 50, 50);
			Label below = new Label();
			below.Bounds = new Rectangle(10, 70, 30, 30);
			Label beside = new Label();
			beside.Bounds = new Rectangle(65, 10, 30, 30);

			// Vertically: 50 high, a gap of 10 from 60 to 70, and 30 more give 90, at width 50.
			// Horizontally: 50, a gap of 5 from 60 to 65, and 30 give 85, at height 50.
			Assert.Equal(new Size(50, 90), GUIUtil.MakeVertOverlappingSize(first, below));
			Assert.Equal(new Size(85, 50), GUIUtil.MakeHorizOverlappingSize(first, beside));
		}
	}
}
