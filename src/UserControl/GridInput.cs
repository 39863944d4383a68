/*
 * Data entry grid on C1FlexGrid. AddColumns builds columns from a server list of column names and
 * captions, and GridDataSource binds a DataTable and returns a copy with pending edits committed.
 */
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 数据录入表格
	/// </summary>
	public class GridInput : C1FlexGrid
	{
		#region 设计器设置的属性
		public DataTable Colmns { get; set; }
		public bool CopyOperation { get; set; }
		public int DataRows { get; set; }
		public string DataTableName { get; set; }
		public string GridStylesCode { get; set; }
		public int OperationState { get; set; }
		public bool Print { get; set; }
		public bool ReferenceDataOperation { get; set; }
		public bool Resume { get; set; }
		public bool ReturnData { get; set; }
		public string SelectColumnName { get; set; }
		public bool ShowDelete { get; set; }
		public bool ShowErrMessage { get; set; }
		public bool ShowFixedRowInput { get; set; }
		public bool ShowInsert { get; set; }
		public bool ShowSelectColumn { get; set; }
		public bool ShowSumGrid { get; set; }
		public DataTable StylesData { get; set; }
		public DataTable StylesDataColmns { get; set; }
		public DataSet StylesDatas { get; set; }
		public Color SumGridBackColor { get; set; }
		public string SumLabel { get; set; }
		#endregion

		/// <summary>
		/// 固定行(列标题)高度
		/// </summary>
		public int FixedRowHeigth
		{
			get { return ColumnHeadersHeight; }
			set { ColumnHeadersHeight = value; }
		}

		/// <summary>
		/// 数据行高度
		/// </summary>
		public int RowHeigth
		{
			get { return RowTemplate.Height; }
			// Only rows created after the change take the new height; existing rows keep theirs.
			set { RowTemplate.Height = value; }
		}

		/// <summary>
		/// 按服务器返回的列定义(ColumnName, Caption)创建表格列
		/// </summary>
		public void AddColumns(DataTable HxOutDataTable)
		{
			// The binding is dropped and auto-generation turned off, so only the listed columns
			// appear and a table bound later fills them by DataPropertyName.
			DataSource = null;
			AutoGenerateColumns = false;
			Columns.Clear();
			foreach (DataRow Column in HxOutDataTable.Rows)
			{
				// Each row needs ColumnName and Caption; the name serves as both column name and
				// bound field, so (VxItemCode, 代码) makes a column VxItemCode headed 代码.
				int Index = Columns.Add(Column["ColumnName"].ToString(), Column["Caption"].ToString());
				Columns[Index].DataPropertyName = Column["ColumnName"].ToString();
			}
		}

		/// <summary>
		/// 表格数据：设置时绑定数据表；读取时提交正在编辑的内容，返回数据表的副本
		/// </summary>
		public DataTable GridDataSource
		{
			get
			{
				// Null until a table is bound.
				if (DataSource == null)
					return null;
				// Commits the cell being edited, and the loop below closes open row edits, so the
				// copy includes the last typed value.
				EndEdit();
				DataTable GridTable = (DataTable)DataSource;
				foreach (DataRow GridRow in GridTable.Rows)
					GridRow.EndEdit();
				// A copy is returned, so changing it does not touch the grid's data.
				return GridTable.Copy();
			}
			set { DataSource = value; }
		}
	}
}
