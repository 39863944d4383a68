/*
 * Checks that validation failures and server errors reach the user as message windows with exact
 * texts, and that a refused operation leaves the store unchanged. Queued replies both record each
 * message and choose the answer where the code asks for confirmation.
 */
using System.Windows.Forms;
using Xunit;

namespace ZENLEREX.Client.PM.Tests
{
	/// <summary>
	/// 各项操作所依赖的规则与出错处理
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void AnEmptyRequiredFieldIsRefused()
		{
			using (Ui ui = new Ui())
			{
				PM_StandTblList List = ui.OpenList();
				ui.Expect<PM_StandTblEdit>(delegate(PM_StandTblEdit Edit)
				{
					// Only the first three fields are filled, and the name is left empty.
					Ui.Fill(Edit, "T1", "", "GG");
					ui.Reply(DialogResult.OK);
					Ui.Click(Edit, "SaveButton");
					Edit.Close();
				});
				Ui.Click(List, "AddButton");
				Assert.Equal(new string[] { "标准表名称不能为空！" }, ui.Messages);
				Assert.Equal(0, Ui.Stored().Rows.Count);
			}
		}

		[Fact]
		public void ATableHoldingDataRefusesUpdateAndIsDeletedOnlyWhenConfirmed()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "", "单价");
				// Stores value 10 in column S for T1 through another request, so T1 now holds
				// data.
				Ui.Run("PM_StandTbl_DataInsert", Ui.Table("StandTblCode", "Code", "T1"), Ui.Table("ReturnTable", "VxItemCode,VxItemName,S", "", "", "10"));
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				ui.Reply(DialogResult.OK);
				Ui.Click(List, "UpdateButton");
				// Answering No to the delete confirmation keeps both the list row and the stored
				// table.
				ui.Reply(DialogResult.No);
				Ui.Click(List, "DelButton");
				Assert.Equal(2, Ui.Grid(List).Rows.Count);
				Assert.Equal(1, Ui.Stored().Rows.Count);
				// Answering Yes deletes the table, leaving only the list's caption row.
				ui.Reply(DialogResult.Yes);
				Ui.Click(List, "DelButton");
				Assert.Equal(1, Ui.Grid(List).Rows.Count);
				Assert.Equal(0, Ui.Stored().Rows.Count);
				Assert.Equal(new string[] { "此标准表已经设置数据,不能修改。请先删除全部数据！", "此标准表已经设置数据,是否删除全部数据？", "此标准表已经设置数据,是否删除全部数据？" }, ui.Messages);
			}
		}

		[Fact]
		public void TheServersFailuresReachTheUserAsItsMessage()
		{
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				ui.Expect<PM_StandTblEdit>(delegate(PM_StandTblEdit Edit)
				{
					// The first save fails on the duplicate code T1. The dialog stays open, so it
					// can be refilled with an item XX that has no values.
					Ui.Fill(Edit, "T1", "运费", "GG");
					ui.Reply(DialogResult.OK);
					Ui.Click(Edit, "SaveButton");
					Ui.Fill(Edit, "T2", "运费", "XX");
					ui.Reply(DialogResult.OK);
					Ui.Click(Edit, "SaveButton");
					Edit.Close();
				});
				Ui.Click(List, "AddButton");
				// Removes T1 behind the list's back, so the list still shows it and opening its
				// data fails on the server.
				Ui.Run("PM_StandTbl_Delete", Ui.Table("QueryCondition", "Name,Value", "StandTblCode", "T1"));
				Ui.Grid(List).Row = 1;
				ui.Reply(DialogResult.OK);
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data) { Data.Close(); });
				Ui.Click(List, "DataButton");
				Assert.Equal(new string[] { "标准表代码[T1]已经存在！", "项目[XX]没有项目值！", "标准表[T1]不存在！" }, ui.Messages);
				// After the failed open, the list holds only its caption row, so it has reloaded
				// from the store.
				Assert.Equal(1, Ui.Grid(List).Rows.Count);
			}
		}
	}
}
