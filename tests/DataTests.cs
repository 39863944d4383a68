/*
 * Runs the standard-table data window as a user would, always opened from the list window. Each
 * test seeds tables with Ui.Insert or a prepared data file, opens the list, selects row 1, queues
 * a script with ui.Expect, and then clicks DataButton so the script runs once the modal data
 * window appears. Checks inside the script read the cross table's cells, and checks after the
 * click read messages and list state once the window has closed. Every Expect and Reply must be
 * queued before the action that opens its window, because Ui answers windows strictly in queue
 * order.
 */
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Win.Common;
using ZENLEREX.WebService;

namespace ZENLEREX.Client.PM.Tests
{
	/// <summary>
	/// 标准表数据窗口：交叉表的查询、保存、取消与打印
	/// </summary>
	public class DataTests
	{
		/// <summary>
		/// 像用户一样在单元格中输入
		/// </summary>
		private static void Type(PM_StandTblData Data, int Row, string Column, string Text)
		{
			// The cell is left in edit mode holding the new text and is not committed here. The
			// first test shows that a later F6 saves this pending text.
			DataGridView Grid = Ui.Grid(Data);
			Grid.CurrentCell = Grid[Column, Row - 1];
			Grid.BeginEdit(true);
			Grid.EditingControl.Text = Text;
		}

		[Fact]
		public void DataShowsTheCrossTableSavesTypedValuesAndCancelReloads()
		{
			using (Ui ui = new Ui())
			{
				// Positional values follow Ui.Fields: code T1, name 运费, horizontal item GG,
				// vertical item DJ, item name 单价.
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				// Row 0 of the list holds captions, so row 1 is the first stored table.
				Ui.Grid(List).Row = 1;
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data)
				{
					Assert.Equal("运费", Ui.Find(Data, "StandTblName").Text);
					// Row 0 of the cross table is its header. Its row-item column shows the item
					// name 单价, and the M column shows the value name 中号.
					Assert.Equal("单价", Ui.Grid(Data)[0, "VxItemName"]);
					Assert.Equal("中号", Ui.Grid(Data)[0, "M"]);
					Assert.Equal("二级", Ui.Grid(Data)[2, "VxItemName"].ToString());
					Type(Data, 2, "M", "30");
					// Queued before F6 because the save reports 保存完毕！ in a message window.
					ui.Reply(DialogResult.OK);
					Ui.Press(Data, Keys.F6);
					Type(Data, 2, "M", "99");
					// NoButton discards the pending 99 and reloads from the store, so the saved 30
					// comes back.
					Ui.Click(Data, "NoButton");
					Assert.Equal("30", Ui.Grid(Data)[2, "M"].ToString());
					// T2 is stored while the data window is still open. The three list rows
					// checked later (caption, T1, T2) show that the list reloads after the data
					// window closes.
					Ui.Insert("T2", "重量", "CZ", "", "公斤");
					Ui.Click(Data, "ExitButton");
				});
				Ui.Click(List, "DataButton");
				Assert.Equal(new string[] { "保存完毕！" }, ui.Messages);
				Assert.Equal(3, Ui.Grid(List).Rows.Count);
			}
		}

		[Fact]
		public void PrintSetupIsKeptPreviewDrawsEveryRowAndPrintReachesThePrinter()
		{
			// A finished print job is detected as one more file in $HOME/PDF than before the test.
			string PdfFolder = Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "PDF");
			int Printed = Directory.Exists(PdfFolder) ? Directory.GetFiles(PdfFolder).Length : 0;
			using (Ui ui = new Ui())
			{
				Ui.Insert("T1", "运费", "GG", "DJ", "单价");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				int Pages = 0;
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data)
				{
					//上下页边距各 145 毫米：每页只容纳列标题，仍要每页打印一行
					ui.Expect<Form>(delegate(Form Setup)
					{
						Ui.Find(Setup, "textbox_top").Text = "145";
						Ui.Find(Setup, "textbox_bottom").Text = "145";
						((Button)Ui.Find(Setup, "button_ok")).PerformClick();
					});
					Ui.Click(Data, "PrintSetButton");
					ui.Expect<PrintPreviewDialog>(delegate(PrintPreviewDialog View)
					{
						// PreviewPrintController renders pages in memory, so the length of
						// GetPreviewPageInfo is the page count.
						PreviewPrintController Controller = new PreviewPrintController();
						View.Document.PrintController = Controller;
						View.Document.Print();
						Pages = Controller.GetPreviewPageInfo().Length;
						View.Close();
					});
					Ui.Click(Data, "PrintViewButton");
					Ui.Click(Data, "PrintButton");
					Data.Close();
				});
				Ui.Click(List, "DataButton");
				Assert.Equal(2, Pages);
			}
			// Polls up to 60 × 500 ms, about 30 seconds, for the new file, because it appears
			// after the data window has already closed.
			for (int i = 0; i < 60 && (!Directory.Exists(PdfFolder) || Directory.GetFiles(PdfFolder).Length == Printed); i++)
				Thread.Sleep(500);
			Assert.Equal(Printed + 1, Directory.GetFiles(PdfFolder).Length);
		}

		[Fact]
		public void ATableWithoutRowItemGivesOneRowLabelledWithTheItemName()
		{
			using (Ui ui = new Ui())
			{
				// T2 has an empty vertical item code, so the table has no row item.
				Ui.Insert("T2", "重量", "CZ", "", "公斤");
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data)
				{
					// Two rows: a header whose row-item caption is empty, and a single data row
					// labelled with the item name 公斤.
					Assert.Equal(2, Ui.Grid(Data).Rows.Count);
					Assert.Equal("", Ui.Grid(Data)[0, "VxItemName"]);
					Assert.Equal("公斤", Ui.Grid(Data)[1, "VxItemName"].ToString());
					Data.Close();
				});
				Ui.Click(List, "DataButton");
			}
		}

		[Fact]
		public void ARowItemWithoutValuesGivesNoRowsAndTheItemNameInTheHeader()
		{
			using (Ui ui = new Ui())
			{
				//行项目的值在本模块之外维护，已全部删除
				string DataFile = Path.GetTempFileName();
				// Written directly so that row item ZZ has no ItemValue entries. RuleTests shows
				// that the server refuses to save a table whose item has no values.
				File.WriteAllText(DataFile, "<Store><PM_StandTbl><StandTblCode>T3</StandTblCode><StandTblName>长度</StandTblName><HxItemCode>GG</HxItemCode><VxItemCode>ZZ</VxItemCode><ItemName>毫米</ItemName></PM_StandTbl>"
					+ "<ItemValue><ItemCode>GG</ItemCode><ValueCode>S</ValueCode><ValueName>小号</ValueName></ItemValue></Store>");
				// Replaces the service that Ui's constructor set, so this file becomes the store
				// for the rest of the test.
				StaticVariable.sZENLEREXWebService = new ZENLEREXWebService(DataFile);
				PM_StandTblList List = ui.OpenList();
				Ui.Grid(List).Row = 1;
				ui.Expect<PM_StandTblData>(delegate(PM_StandTblData Data)
				{
					// Only the header row remains, and the item name 毫米 takes the row-item
					// caption.
					Assert.Equal(1, Ui.Grid(Data).Rows.Count);
					Assert.Equal("毫米", Ui.Grid(Data)[0, "VxItemName"]);
					Data.Close();
				});
				Ui.Click(List, "DataButton");
				File.Delete(DataFile);
			}
		}
	}
}
