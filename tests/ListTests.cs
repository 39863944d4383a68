/*
 * Exercises each list-window operation: open, add with F5, copy, update with F3, double-click
 * browse, delete, refresh, help, exit, and rights checks. Actions go through toolbar tags or keys,
 * and any modal dialog they open is answered by a script queued beforehand. Grid checks count row
 * 0 as the caption row. Ui.Stored() reads the server directly and has no caption row, so its index
 * 0 is the first table.
 */
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Client.PM.Tests
{
	/// <summary>
	/// 标准表列表窗口的各项操作
	/// </summary>
	public class ListTests
	{
		[Fact]
		public void OpenListsEveryStoredTableUnderItsCaptions()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				Ui.Insert("T2", "重量", "CZ", "", "公斤");
				PM_StandTblList List = ui.OpenList();
				// Three rows are the caption row plus both tables, with T2 last in insertion
				// order.
				Assert.Equal(3, Ui.Grid(List).Rows.Count);
				Assert.Equal("标准表代码", Ui.Grid(List)[0, "StandTblCode"]);
				Assert.Equal("T2", Ui.Grid(List)[2, "StandTblCode"].ToString());
				Assert.Equal("公斤", Ui.Grid(List)[2, "ItemName"].ToString());
			}
		}

		[Fact]
		public void AddByF5InsertsAndLeavesTheDialogClearedForTheNextEntry()
		{
			using (Ui ui = new Ui())
			{
				PM_StandTblList List = ui.OpenList();
				// After a successful add, the dialog stays open with its fields cleared, so the
				// script has to leave through CancelOperationButton.
				ui.Expect<PM_StandTblEdit>(delegate(PM_StandTblEdit Edit)
				{
					Assert.Equal("新增", Edit.Text);
					Ui.Fill(Edit, "T1", "运费", "GG", "DJ", "单价");
					ui.Reply(DialogResult.OK);
					Ui.Click(Edit, "SaveButton");
					Assert.True(Edit.Visible);
					Assert.Equal("", Ui.Find(Edit, "StandTblCode").Text);
					Ui.Click(Edit, "CancelOperationButton");
				});
				// F5 opens the add dialog through the list's own key handling.
				Ui.Press(List, Keys.F5);
				Assert.Equal(new string[] { "保存完毕！" }, ui.Messages);
				Assert.Equal("T1", Ui.Grid(List)[1, "StandTblCode"].ToString());
				Assert.Equal("运费", Ui.Stored().Rows[0]["StandTblName"]);
			}
		}

		[Fact]
		public void CopyInsertsANewTablePrefilledFromTheSelectedRow()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				ui.Expect<PM_StandTblEdit>(delegate(PM_StandTblEdit Edit)
				{
					Assert.Equal("运费", Ui.Find(Edit, "StandTblName").Text);
					// The code must change because T1 already exists, and the server refuses
					// duplicate codes.
					Ui.Find(Edit, "StandTblCode").Text = "T2";
					ui.Reply(DialogResult.OK);
					Ui.Click(Edit, "SaveButton");
					Edit.Close();
				});
				Ui.Click(List, "CopyButton");
				Assert.Equal(new string[] { "保存完毕！" }, ui.Messages);
				Assert.Equal(3, Ui.Grid(List).Rows.Count);
				Assert.Equal("T2", Ui.Stored().Rows[1]["StandTblCode"]);
				// The copy keeps the source's vertical item DJ.
				Assert.Equal("DJ", Ui.Stored().Rows[1]["VxItemCode"]);
			}
		}

		[Fact]
		public void UpdateByF3SavesAndTheListRowShowsWhatTheServerHolds()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				ui.Expect<PM_StandTblEdit>(delegate(PM_StandTblEdit Edit)
				{
					Assert.Equal("修改", Edit.Text);
					// In update mode the code is the key and cannot be edited.
					Assert.True(((TextBox)Ui.Find(Edit, "StandTblCode")).ReadOnly);
					Ui.Find(Edit, "StandTblName").Text = "运输费";
					Ui.Find(Edit, "VxItemCode").Text = "";
					ui.Reply(DialogResult.OK);
					Ui.Click(Edit, "SaveButton");
				});
				Ui.Press(List, Keys.F3);
				Assert.Equal(new string[] { "保存完毕！" }, ui.Messages);
				Assert.Equal(2, Ui.Grid(List).Rows.Count);
				Assert.Equal("运输费", Ui.Grid(List)[1, "StandTblName"].ToString());
				// The cleared field is stored as an empty string, and the table is updated in
				// place, so the list still has two rows.
				Assert.Equal("", Ui.Stored().Rows[0]["VxItemCode"]);
			}
		}

		[Fact]
		public void DoubleClickBrowsesReadOnlyWithSaveOff()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				// The starting values are the opposite of the expected ones, so the asserts fail
				// if the step never ran.
				bool ReadOnly = false, SaveEnabled = true;
				ui.Expect<PM_StandTblEdit>(delegate(PM_StandTblEdit Edit)
				{
					Assert.Equal("单价", Ui.Find(Edit, "ItemName").Text);
					ReadOnly = ((TextBox)Ui.Find(Edit, "ItemName")).ReadOnly;
					SaveEnabled = Ui.Find(Edit, "SaveButton").Enabled;
					Edit.Close();
				});
				// OnDoubleClick is protected, so Ui.Call invokes it by reflection.
				Ui.Call(Ui.Grid(List), "OnDoubleClick", System.EventArgs.Empty);
				Assert.True(ReadOnly);
				Assert.False(SaveEnabled);
			}
		}

		[Fact]
		public void DeleteRemovesTheSelectedTable()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				Ui.Insert("T2", "重量", "CZ", "", "公斤");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				// No Reply is queued. Deleting a table that holds no data is expected to show no
				// message window.
				Ui.Click(List, "DelButton");
				Assert.Equal(2, Ui.Grid(List).Rows.Count);
				Assert.Equal("T2", Ui.Grid(List)[1, "StandTblCode"].ToString());
				Assert.Equal(1, Ui.Stored().Rows.Count);
			}
		}

		[Fact]
		public void RefreshShowsWhatAnotherRequestStored()
		{
			using (Ui ui = new Ui())
			{
				PM_StandTblList List = ui.OpenList();
				// The row is stored after the list has loaded, so the list shows only its caption
				// row until Refresh.
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				Assert.Equal(1, Ui.Grid(List).Rows.Count);
				Ui.Click(List, "RefreshButton");
				Assert.Equal("T1", Ui.Grid(List)[1, "StandTblCode"].ToString());
			}
		}

		[Fact]
		public void HelpShowsTheButtonsOfTheListAndTheDataForm()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				// F1 shows the list's help text in a message window, and Reply records it. The
				// data window's own help is recorded second.
				ui.Reply(DialogResult.OK);
				Ui.Press(List, Keys.F1);
				Ui.Grid(List).Row = 1;
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data)
				{
					ui.Reply(DialogResult.OK);
					Ui.Click(Data, "SysHelpButton");
					Data.Close();
				});
				Ui.Click(List, "DataButton");
				Assert.Equal(2, ui.Messages.Count);
				Assert.Contains("新增：新增一条记录(F5)\n", ui.Messages[0]);
				Assert.Contains("保存：保存数据(F6)\n", ui.Messages[1]);
			}
		}

		[Fact]
		public void ExitClosesTheList()
		{
			using (Ui ui = new Ui())
			{
				PM_StandTblList List = ui.OpenList();
				Ui.Click(List, "ExitButton");
				Assert.True(List.IsDisposed);
			}
		}

		[Fact]
		public void MissingRightsRefuseEditingAndMakeTheDataGridReadOnly()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				// Rights are changed after the list has opened, so they are checked when each
				// action runs. With only the query right, both F5 and delete are refused and the
				// list keeps its two rows.
				StaticVariable.UserRights = new string[] { "PM_StandTbl_Query" };
				ui.Reply(DialogResult.OK);
				Ui.Press(List, Keys.F5);
				ui.Reply(DialogResult.OK);
				Ui.Click(List, "DelButton");
				Assert.Equal(2, Ui.Grid(List).Rows.Count);

				StaticVariable.UserRights = new string[] { "PM_StandTbl_Edit" };
				bool AllowEditing = true, SaveEnabled = true;
				// The refusal message comes before the data window, which still opens in read-only
				// form. The queue order mirrors this.
				ui.Reply(DialogResult.OK);
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data)
				{
					AllowEditing = Ui.Grid(Data).AllowEditing;
					// Toolbar buttons are not controls, so the save button is found by its Tag.
					foreach (ToolBarButton Button in ((ToolBar)Ui.Find(Data, "toolBarBase")).Buttons)
						if ("SaveButton".Equals(Button.Tag))
							SaveEnabled = Button.Enabled;
					Data.Close();
				});
				Ui.Click(List, "DataButton");
				Assert.False(AllowEditing);
				Assert.False(SaveEnabled);
				Assert.Equal(new string[] { "您没有此操作的权限(PM_StandTbl_Edit)！", "您没有此操作的权限(PM_StandTbl_Edit)！", "您没有此操作的权限(PM_StandTbl_Query)！" }, ui.Messages);
			}
		}
	}
}
