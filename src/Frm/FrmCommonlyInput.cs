/*
 * Base form for editing one record. On load it creates the input boxes from the style code and
 * applies the current operation state: insert clears them, edit locks the key box, and browse
 * locks all. Callers then check Required fields, copy the boxes into the main table of an input
 * DataSet, show a returned record, build the one-row key condition, and merge saved rows back into
 * the list's QueryData. Boxes and data columns are matched by control name.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using ZENLEREX.Win.Common;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 单条记录录入窗口基类
	/// </summary>
	public class FrmCommonlyInput : FrmBaseInput
	{
		protected System.Windows.Forms.Button SaveButton;
		protected System.Windows.Forms.Button CancelOperationButton;
		/// <summary>
		/// Setting OperationState before loading sets the title and raises the event, but no boxes
		/// exist yet, so OnLoad applies the state again.
		/// </summary>
		private int _OperationState = RecordOperationStyle.插入;

		/// <summary>
		/// 操作状态变化事件
		/// </summary>
		public event EventHandler OperationStateChange;

		public FrmCommonlyInput()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.SaveButton = new System.Windows.Forms.Button();
			this.CancelOperationButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// SaveButton
			// 
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(60, 25);
			this.SaveButton.Text = "保存";
			// 
			// CancelOperationButton
			// 
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.CancelOperationButton.Size = new System.Drawing.Size(60, 25);
			this.CancelOperationButton.Text = "取消";
			// 
			// FrmCommonlyInput
			// 
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.CancelOperationButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmCommonlyInput";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion

		#region 属性
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		public string InputControlsStylesCode { get; set; }
		/// <summary>
		/// 查询条件(关键字段)代码
		/// </summary>
		public string QueryConditionObjectCode { get; set; }
		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		public string ServerInsertOperationObjectCode { get; set; }
		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		public string ServerUpdateOperationObjectCode { get; set; }
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		public string ServerQueryOperationObjectCode { get; set; }
		/// <summary>
		/// 是否复制当前记录
		/// </summary>
		public bool Copy { get; set; }
		/// <summary>
		/// 查询条件
		/// </summary>
		public DataTable QueryCondition { get; set; }
		/// <summary>
		/// 数据浏览界面的查询结果
		/// </summary>
		public DataTable QueryData { get; set; }

		/// <summary>
		/// 主表名称：插入对象的输入表
		/// </summary>
		public string MainTableName
		{
			// Reloads InDataSet.xml on every read and takes the first table defined for the insert
			// object.
			get { return new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode).Tables[0].TableName; }
		}

		/// <summary>
		/// 是否允许操作（否时不能保存）
		/// </summary>
		public bool IsAllowOperation
		{
			// Tied to the save button, so enabling or disabling that button directly changes this
			// value too.
			get { return SaveButton.Enabled; }
			set { SaveButton.Enabled = value; }
		}

		/// <summary>
		/// 操作状态（RecordOperationStyle）
		/// </summary>
		public int OperationState
		{
			get { return _OperationState; }
			set
			{
				// The controls are updated before OperationStateChange fires, so handlers see the
				// new cleared or read-only state.
				_OperationState = value;
				ApplyOperationState();
				if (OperationStateChange != null)
					OperationStateChange(this, EventArgs.Empty);
			}
		}
		#endregion

		/// <summary>
		/// 按操作状态设置录入控件：插入时清空，修改时关键字段只读，浏览时全部只读
		/// </summary>
		private void ApplyOperationState()
		{
			// Only direct children of the form are visited; text boxes inside panels are left
			// unchanged.
			foreach (Control Input in Controls)
			{
				TextBox InputBox = Input as TextBox;
				if (InputBox == null)
					continue;
				// Switching to insert wipes every box, including anything already typed.
				if (_OperationState == RecordOperationStyle.插入)
					InputBox.Text = "";
				// In edit mode only the box named by QueryConditionObjectCode is locked, so the
				// key cannot change.
				InputBox.ReadOnly = _OperationState == RecordOperationStyle.浏览 || (_OperationState == RecordOperationStyle.修改 && InputBox.Name == QueryConditionObjectCode);
			}
			ShowOperationState(_OperationState);
		}

		protected override void OnLoad(EventArgs e)
		{
			//录入控件在子类的 Load 事件读取记录之前创建
			CommonlyInputInitialize(InputControlsStylesCode, _OperationState);
			// Needed because CommonlyInputInitialize only sets read-only for browse; this also
			// locks the key box in edit mode and clears in insert mode.
			ApplyOperationState();
			base.OnLoad(e);
		}

		/// <summary>
		/// 数据有效性检查：必填字段不能为空
		/// </summary>
		public bool CommonlyInputDataValidity()
		{
			// Checks follow file order and stop at the first empty required field, focusing it.
			// Text of only spaces counts as empty, and only Required="1" applies.
			foreach (XmlElement Style in CommonFunction.GetControlsStyles(InputControlsStylesCode))
			{
				Control InputBox = CommonFunction.FindControl(this, Style.GetAttribute("Name"));
				if (Style.GetAttribute("Required") == "1" && InputBox.Text.Trim() == "")
				{
					MessageWindow.Show(Style.GetAttribute("Caption") + "不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					InputBox.Focus();
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 把录入控件的内容作为一行加入数据集的主表
		/// </summary>
		public void CommonlyInputGetData(DataSet InDataSet)
		{
			// Every main-table column needs a control of the same name, or reading Text from the
			// null result throws.
			DataTable MainTable = InDataSet.Tables[MainTableName];
			// Each call adds another row, so two calls on one DataSet give two rows.
			DataRow MainRow = MainTable.NewRow();
			foreach (DataColumn Column in MainTable.Columns)
				MainRow[Column] = CommonFunction.FindControl(this, Column.ColumnName).Text;
			MainTable.Rows.Add(MainRow);
		}

		/// <summary>
		/// 在录入控件中显示数据集主表的第一行
		/// </summary>
		public void CommonlyInputBrowseData(DataSet OutDataSet)
		{
			// Only the first row is shown, and columns without a matching control are skipped; an
			// empty table throws at Rows[0].
			DataTable MainTable = OutDataSet.Tables[MainTableName];
			foreach (DataColumn Column in MainTable.Columns)
			{
				Control InputBox = CommonFunction.FindControl(this, Column.ColumnName);
				if (InputBox != null)
					InputBox.Text = MainTable.Rows[0][Column].ToString();
			}
		}

		/// <summary>
		/// 用关键字段的当前值设置查询条件
		/// </summary>
		public void UpdateQueryCondition()
		{
			// Created on first use with Name and Value columns, the same shape as FrmList's
			// BrowseRowQueryCondition.
			if (QueryCondition == null)
			{
				QueryCondition = new DataTable("QueryCondition");
				QueryCondition.Columns.Add("Name");
				QueryCondition.Columns.Add("Value");
			}
			// Cleared first so the condition always holds exactly one row, for the key field.
			QueryCondition.Rows.Clear();
			QueryCondition.Rows.Add(QueryConditionObjectCode, CommonFunction.FindControl(this, QueryConditionObjectCode).Text);
		}

		/// <summary>
		/// 把查询到的记录放入数据浏览界面的查询结果：修改关键字段相同的行，没有时新增
		/// </summary>
		public void UpdateQueryData(DataTable QueryTable)
		{
			foreach (DataRow QueryRow in QueryTable.Rows)
			{
				// The loop keeps overwriting Target, so when several rows share the key the last
				// one is updated.
				DataRow Target = null;
				foreach (DataRow Row in QueryData.Rows)
					if (Row[QueryConditionObjectCode].ToString() == QueryRow[QueryConditionObjectCode].ToString())
						Target = Row;
				// A key not yet listed gets a new empty row, filled below.
				if (Target == null)
					Target = QueryData.Rows.Add();
				// Only columns found in both tables are copied; other QueryData values in the row
				// are kept.
				foreach (DataColumn Column in QueryTable.Columns)
					if (QueryData.Columns.Contains(Column.ColumnName))
						Target[Column.ColumnName] = QueryRow[Column];
			}
		}
	}
}
