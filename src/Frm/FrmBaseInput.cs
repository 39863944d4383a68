/*
 * Base form for data entry. It builds label and text box pairs from the Styles.xml entries of a
 * style code, shows the operation state as the title, and prints a DataGridView as a ruled table.
 * Setup, preview and printing share one PageSettings per style code, held in a static dictionary,
 * so margins chosen once apply to every later form with that code in the same run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 录入窗口基类
	/// </summary>
	public class FrmBaseInput : Form
	{
		//按控件组外观编码保存的打印设置
		private static Dictionary<string, PageSettings> PrintPageSettings = new Dictionary<string, PageSettings>();

		public FrmBaseInput()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrmBaseInput
			// 
			this.KeyPreview = true;
			this.Name = "FrmBaseInput";
			this.StateExplain = true;
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 是否在标题中显示当前操作状态
		/// </summary>
		public bool StateExplain { get; set; }

		/// <summary>
		/// 在标题中显示操作状态
		/// </summary>
		protected void ShowOperationState(int State)
		{
			// State must be 0, 1 or 2, or indexing throws while StateExplain is on; the whole
			// title is replaced by the state word.
			if (StateExplain)
				Text = new string[] { "新增", "修改", "浏览" }[State];
		}

		/// <summary>
		/// 按控件组外观创建录入控件（标签与文本框，文本框以字段命名）
		/// </summary>
		/// <param name="StylesCode">控件组外观编码</param>
		/// <param name="State">操作状态</param>
		public void CommonlyInputInitialize(string StylesCode, int State)
		{
			foreach (XmlElement Style in CommonFunction.GetControlsStyles(StylesCode))
			{
				// Left, Top and Width must be integer attributes or int.Parse throws. The label
				// sits 4 pixels lower and the box 90 pixels to the right: Left=10, Top=20 puts the
				// label at (10,24) and the box at (100,20).
				Point Location = new Point(int.Parse(Style.GetAttribute("Left")), int.Parse(Style.GetAttribute("Top")));
				Label InputLabel = new Label();
				InputLabel.AutoSize = true;
				InputLabel.Location = new Point(Location.X, Location.Y + 4);
				InputLabel.Text = Style.GetAttribute("Caption");
				TextBox InputBox = new TextBox();
				InputBox.Location = new Point(Location.X + 90, Location.Y);
				// The box is named after its field so that FindControl can later map data columns
				// to it.
				InputBox.Name = Style.GetAttribute("Name");
				InputBox.ReadOnly = State == RecordOperationStyle.浏览;
				InputBox.Width = int.Parse(Style.GetAttribute("Width"));
				Controls.Add(InputLabel);
				Controls.Add(InputBox);
			}
			ShowOperationState(State);
		}

		#region 打印
		private static PageSettings GetPageSettings(string StylesCode)
		{
			// Settings are created on first request, and later dialogs edit that same object in
			// place.
			if (!PrintPageSettings.ContainsKey(StylesCode))
				PrintPageSettings[StylesCode] = new PageSettings();
			return PrintPageSettings[StylesCode];
		}

		/// <summary>
		/// 打印设置
		/// </summary>
		public void PrintSetupOperation(string StylesCode)
		{
			PageSetupDialog SetupDialog = new PageSetupDialog();
			// The dialog works on the shared object, so accepted changes stay in effect for this
			// style code.
			SetupDialog.PageSettings = GetPageSettings(StylesCode);
			SetupDialog.ShowDialog(this);
		}

		/// <summary>
		/// 打印预览
		/// </summary>
		public void PrintViewOperation(string StylesCode, Control PrintControl)
		{
			PrintPreviewDialog ViewDialog = new PrintPreviewDialog();
			ViewDialog.Document = CreatePrintDocument(StylesCode, PrintControl);
			ViewDialog.ShowDialog(this);
		}

		/// <summary>
		/// 打印
		/// </summary>
		public void PrintOperation(string StylesCode, Control PrintControl)
		{
			CreatePrintDocument(StylesCode, PrintControl).Print();
		}

		/// <summary>
		/// 打印表格的列标题与全部单元格，每页重复列标题
		/// </summary>
		private PrintDocument CreatePrintDocument(string StylesCode, Control PrintControl)
		{
			// PrintControl must be a DataGridView, or the cast throws.
			DataGridView Grid = (DataGridView)PrintControl;
			PrintDocument Document = new PrintDocument();
			Document.DefaultPageSettings = GetPageSettings(StylesCode);
			Document.DocumentName = Text;
			// RowIndex is shared by both handlers and reset on BeginPrint, so the same document
			// can be previewed and then printed again from the first row.
			int RowIndex = 0;
			Document.BeginPrint += delegate { RowIndex = 0; };
			Document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				//以磅为单位绘制(页边距以百分之一英寸计)，Mono 的打印输出中文字与表格线才能对齐
				e.Graphics.PageUnit = GraphicsUnit.Point;
				// Margins are in hundredths of an inch and a point is 1/72 inch, so a factor of
				// 0.72 converts them: 100 units become 72 points.
				RectangleF Bounds = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
				// Row height is the font height plus 6 points; text is drawn 3 points below each
				// row top.
				float Height = Font.GetHeight(e.Graphics) + 6;
				float Top = Bounds.Top;
				// Row -1 repeats the column headers at the top of every page.
				PrintCells(e.Graphics, Bounds, Grid, -1, Top, Height);
				//每页至少打印一行，页边距再大也能打印完
				for (Top += Height; RowIndex < Grid.RowCount && (Top + Height <= Bounds.Bottom || Top == Bounds.Top + Height); Top += Height)
					PrintCells(e.Graphics, Bounds, Grid, RowIndex++, Top, Height);
				// With zero data rows one page holding only the headers is printed.
				e.HasMorePages = RowIndex < Grid.RowCount;
			};
			return Document;
		}

		/// <summary>
		/// 打印一行单元格；Row 为 -1 时打印列标题
		/// </summary>
		private void PrintCells(Graphics PrintGraphics, RectangleF Bounds, DataGridView Grid, int Row, float Top, float Height)
		{
			// Every column gets the same width, whatever the grid's own widths: 500 points over 4
			// columns gives 125 each.
			float Width = Bounds.Width / Grid.ColumnCount;
			for (int Column = 0; Column < Grid.ColumnCount; Column++)
			{
				PrintGraphics.DrawRectangle(Pens.Black, Bounds.Left + Column * Width, Top, Width, Height);
				// Data cells print FormattedValue, the text the grid shows, and the text is not
				// clipped to its cell.
				PrintGraphics.DrawString(Convert.ToString(Row < 0 ? Grid.Columns[Column].HeaderText : Grid[Column, Row].FormattedValue), Font, Brushes.Black, Bounds.Left + Column * Width + 2, Top + 3);
			}
		}
		#endregion

		/// <summary>
		/// Help is wired before base.OnLoad raises Load, so subclass Load handlers run after it.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			//F1 系统帮助
			CommonFunction.SetHelp(this);
			base.OnLoad(e);
		}
	}
}
