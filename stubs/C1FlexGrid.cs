// 替身：ComponentOne 的 C1.Win.C1FlexGrid 表格控件（没有包源提供）。
// 以 Windows Forms 的 DataGridView 实现窗体与框架调用的成员；第 0 行是固定的列标题行。
// AllowMerging、AllowSorting、KeyActionEnter、CellButtonImage、ColumnInfo、Styles 只保存设计器的设置。
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum AllowMergingEnum { None, Fixed }
	public enum AllowSortingEnum { None }
	public enum KeyActionEnum { None }

	/// <summary>
	/// 单元格样式集合
	/// </summary>
	public class CellStyleCollection
	{
		private string _Styles;

		public CellStyleCollection(string Styles)
		{
			_Styles = Styles;
		}
	}

	/// <summary>
	/// 行集合：Count 含固定行
	/// </summary>
	public class RowCollection
	{
		private DataGridView _Grid;

		internal RowCollection(DataGridView Grid)
		{
			_Grid = Grid;
		}

		/// <summary>
		/// Always 1 here, with no setter, unlike C1FlexGrid, where Rows.Fixed can be set.
		/// </summary>
		public int Fixed
		{
			get { return 1; }
		}

		public int Count
		{
			get { return _Grid.RowCount + Fixed; }
			//未绑定数据且已有列时才能设置行数
			set { if (_Grid.ColumnCount > 0 && _Grid.DataSource == null) _Grid.RowCount = value - Fixed; }
		}
	}

	/// <summary>
	/// 表格控件
	/// </summary>
	public class C1FlexGrid : DataGridView
	{
		private RowCollection _Rows;

		public C1FlexGrid()
		{
			_Rows = new RowCollection(this);
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
		}

		public AllowMergingEnum AllowMerging { get; set; }
		public AllowSortingEnum AllowSorting { get; set; }
		public KeyActionEnum KeyActionEnter { get; set; }
		public Image CellButtonImage { get; set; }
		public string ColumnInfo { get; set; }
		public CellStyleCollection Styles { get; set; }

		public new RowCollection Rows
		{
			get { return _Rows; }
		}

		public bool AllowEditing
		{
			get { return !ReadOnly; }
			set { ReadOnly = !value; }
		}

		/// <summary>
		/// 光标所在行（含固定行）；没有选中数据行时为 Rows.Fixed - 1。设置时先提交正在编辑的单元格
		/// </summary>
		public int Row
		{
			get { return CurrentCell == null ? Rows.Fixed - 1 : CurrentCell.RowIndex + Rows.Fixed; }
			set
			{
				EndEdit();
				CurrentCell = value < Rows.Fixed ? null : base.Rows[value - Rows.Fixed].Cells[CurrentCellAddress.X < 0 ? 0 : CurrentCellAddress.X];
			}
		}

		/// <summary>
		/// 单元格内容；固定行为列标题
		/// </summary>
		public object this[int row, string col]
		{
			get { return row < Rows.Fixed ? Columns[col].HeaderText : base.Rows[row - Rows.Fixed].Cells[col].Value; }
			set
			{
				if (row < Rows.Fixed)
					Columns[col].HeaderText = value.ToString();
				else
					base.Rows[row - Rows.Fixed].Cells[col].Value = value;
			}
		}
	}
}
