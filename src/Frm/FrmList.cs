/*
 * Base form for a list screen with a toolbar, a title bar and a read-only grid that selects whole
 * rows. QueryOperation fetches the query object's ReturnTable from the application server, binds
 * it and renames the headers from the style code. DeleteOperation sends the selected row's key in
 * a QueryCondition table and, on success, removes that row locally. Server failures show the
 * message from the returned Exception table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 列表窗口基类
	/// </summary>
	public class FrmList : Form
	{
		protected System.Windows.Forms.ToolBar toolBarBase;
		protected System.Windows.Forms.ImageList imageListBase;
		protected System.Windows.Forms.Label TitleBar;
		protected C1.Win.C1FlexGrid.C1FlexGrid gridQuery1;
		/// <summary>
		/// Holds one Name and Value row with the selected record's key.
		/// </summary>
		protected System.Data.DataTable BrowseRowQueryCondition;
		private System.ComponentModel.IContainer components;

		public FrmList()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.TitleBar = new System.Windows.Forms.Label();
			this.gridQuery1 = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.BrowseRowQueryCondition = new System.Data.DataTable();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBarBase
			// 
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
			this.toolBarBase.ImageList = this.imageListBase;
			this.toolBarBase.ShowToolTips = true;
			// 
			// imageListBase
			// 
			this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
			// 
			// TitleBar
			// 
			this.TitleBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.TitleBar.Size = new System.Drawing.Size(592, 24);
			// 
			// gridQuery1
			// 
			this.gridQuery1.AllowEditing = false;
			this.gridQuery1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridQuery1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			// 
			// BrowseRowQueryCondition
			// 
			this.BrowseRowQueryCondition.Columns.AddRange(new System.Data.DataColumn[] {
			new System.Data.DataColumn("Name"),
			new System.Data.DataColumn("Value")});
			this.BrowseRowQueryCondition.TableName = "QueryCondition";
			// 
			// FrmList
			// 
			this.Controls.Add(this.gridQuery1);
			this.Controls.Add(this.TitleBar);
			this.Controls.Add(this.toolBarBase);
			this.KeyPreview = true;
			this.Name = "FrmList";
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region 属性
		/// <summary>
		/// 记录的关键列
		/// </summary>
		public string BrowseQueryConditionColmnsCode { get; set; }
		/// <summary>
		/// 控件组外观编码（列标题）
		/// </summary>
		public string InputControlsStylesCode { get; set; }
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		public string ServerQueryOperationObjectCode { get; set; }
		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		public string ServerDelOperationObjectCode { get; set; }
		/// <summary>
		/// 表格显示的查询结果
		/// </summary>
		public DataTable QueryReturnTable { get; set; }
		#endregion

		/// <summary>
		/// 查询操作
		/// </summary>
		public void QueryOperation()
		{
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);
			DataSet OutDataSet = null;
			// Execute hands back OutDataSet by ref; on success it must hold a ReturnTable, on
			// failure an Exception table with a Message row.
			if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
			{
				QueryReturnTable = OutDataSet.Tables["ReturnTable"];
				gridQuery1.DataSource = QueryReturnTable;
				// Row 0 is the header row, so this sets the caption of the column each style
				// names; every named column must exist in the result.
				foreach (XmlElement Style in CommonFunction.GetControlsStyles(InputControlsStylesCode))
					gridQuery1[0, Style.GetAttribute("Name")] = Style.GetAttribute("Caption");
			}
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// 用选定行的关键列值填充查询条件
		/// </summary>
		public void UpdateBrowseRowQueryCondition()
		{
			BrowseRowQueryCondition.Rows.Clear();
			// The condition row is the key column's name and its value in the current grid row.
			BrowseRowQueryCondition.Rows.Add(BrowseQueryConditionColmnsCode, gridQuery1[gridQuery1.Row, BrowseQueryConditionColmnsCode]);
		}

		/// <summary>
		/// 删除选定行
		/// </summary>
		public void DeleteOperation()
		{
			UpdateBrowseRowQueryCondition();
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(ServerDelOperationObjectCode);
			// A table can belong to only one DataSet, so a copy is sent and the form keeps its own
			// table for the next delete.
			InDataSet.Tables.Add(BrowseRowQueryCondition.Copy());
			DataSet OutDataSet = null;
			if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
			{
				// Grid rows count the fixed header row, so grid row 3 with one fixed row deletes
				// view row 2; DefaultView is the view the grid shows.
				QueryReturnTable.DefaultView[gridQuery1.Row - gridQuery1.Rows.Fixed].Delete();
				// Accepting the deletion removes the row from the table, so it no longer appears
				// or counts.
				QueryReturnTable.AcceptChanges();
			}
			else
				MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		protected override void OnLoad(EventArgs e)
		{
			//F1 系统帮助
			CommonFunction.SetHelp(this);
			base.OnLoad(e);
		}
	}
}
