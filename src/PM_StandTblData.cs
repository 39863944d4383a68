/*
 * Shows a standard table's items in an editable grid and saves them back through the shared
 * web-service call. On Load the form sets the server object codes and condition names, lets the
 * base class build its input controls, then runs QueryOperation. QueryOperation sends a one-row
 * condition table, fills the grid from the returned tables, labels the first rows and applies the
 * permission check. The toolbar and the F6 key dispatch to printing, saving, reloading, help and
 * exit. Saving sends the code text plus the grid's table to the insert object, and every request
 * and reply is a DataSet whose tables are looked up by fixed names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Client.PM
{
    /// <summary>
    /// 标准表
    /// </summary>
    public class PM_StandTblData : ZENLEREX.Win.Frm.FrmBaseInput
    {
        #region "---控件声明---"
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.ToolBar toolBarBase;
        private System.Windows.Forms.ToolBarButton PrintSetButton;
        private System.Windows.Forms.ToolBarButton PrintButton;
        private System.Windows.Forms.ToolBarButton PrintViewButton;
        private System.Windows.Forms.ToolBarButton toolBarButton;
        public System.Windows.Forms.ImageList imageListBase;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton SaveButton;
        private System.Windows.Forms.ToolBarButton NoButton;
        private ZENLEREX.Win.UserControl.GridInput gridQuery1;
        private System.Windows.Forms.Panel panel2;
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 变量
        private string _InputControlsStylesCode = string.Empty; //控件组外观编码
        private string _QueryConditionCode = string.Empty; //查询条件代码
        private string _QueryConditionName = string.Empty; //查询条件名称
        /// <summary>
        /// QueryConditionCodeText is sent as the condition value on query and as the Code on save,
        /// and is written back into the code control after each successful query; it stays empty
        /// unless a caller sets the property.
        /// </summary>
        private string _QueryConditionCodeText = string.Empty; //查询条件代码内容
        private string _QueryConditionNameText = string.Empty; //查询条件名称内容
        /// <summary>
        /// Load assigns only the query and insert codes; QueryOperation and SaveOperation read them
        /// to pick the server object for each request, so they must be set before either runs.
        /// </summary>
        private string _ServerQueryOperationObjectCode = string.Empty; //Server端进行查询操作的对象代码
        private string _ServerInsertOperationObjectCode = string.Empty; //Server端进行插入操作的对象代码
        private string _ServerUpdateOperationObjectCode = string.Empty; //Server端进行修改操作的对象代码
        private string _ServerDelOperationObjectCode = string.Empty; //Server端进行删除操作的对象代码
        private string _OperationColumnID = string.Empty;//进行操作的列名
        #endregion

        #region 构造函数
        public PM_StandTblData()
        {
            InitializeComponent();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer-owned components, including the image list created inside the
            // components container, are released only when disposing is true; the base form is
            // disposed in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PM_StandTblData));
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolBarBase = new System.Windows.Forms.ToolBar();
            this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
            this.PrintButton = new System.Windows.Forms.ToolBarButton();
            this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton = new System.Windows.Forms.ToolBarButton();
            this.SaveButton = new System.Windows.Forms.ToolBarButton();
            this.NoButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.imageListBase = new System.Windows.Forms.ImageList(this.components);
            this.gridQuery1 = new ZENLEREX.Win.UserControl.GridInput();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.toolBarBase);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(728, 42);
            this.panel1.TabIndex = 13;
            // 
            // toolBarBase
            // 
            this.toolBarBase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.PrintSetButton,
            this.PrintButton,
            this.PrintViewButton,
            this.toolBarButton,
            this.SaveButton,
            this.NoButton,
            this.toolBarButton1,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
            this.toolBarBase.Divider = false;
            this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBarBase.DropDownArrows = true;
            this.toolBarBase.ImageList = this.imageListBase;
            this.toolBarBase.Location = new System.Drawing.Point(10, 1);
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.ShowToolTips = true;
            this.toolBarBase.Size = new System.Drawing.Size(729, 43);
            this.toolBarBase.TabIndex = 13;
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
            // 
            // PrintSetButton
            // 
            this.PrintSetButton.ImageIndex = 16;
            this.PrintSetButton.Tag = "PrintSetButton";
            this.PrintSetButton.Text = "设置";
            this.PrintSetButton.ToolTipText = "打印设置";
            // 
            // PrintButton
            // 
            this.PrintButton.ImageIndex = 14;
            this.PrintButton.Tag = "PrintButton";
            this.PrintButton.Text = "打印";
            this.PrintButton.ToolTipText = "打印当前表格内容(Ctrl+P)";
            // 
            // PrintViewButton
            // 
            this.PrintViewButton.ImageIndex = 15;
            this.PrintViewButton.Tag = "PrintViewButton";
            this.PrintViewButton.Text = "预览";
            this.PrintViewButton.ToolTipText = "打印预览";
            // 
            // toolBarButton
            // 
            this.toolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SaveButton
            // 
            this.SaveButton.ImageIndex = 2;
            this.SaveButton.Tag = "SaveButton";
            this.SaveButton.Text = "保存";
            this.SaveButton.ToolTipText = "保存数据(F6)";
            // 
            // NoButton
            // 
            this.NoButton.ImageIndex = 4;
            this.NoButton.Tag = "NoButton";
            this.NoButton.Text = "取消";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 12;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 13;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // imageListBase
            // 
            this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
            // 
            // gridQuery1
            // 
            this.gridQuery1.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Fixed;
            this.gridQuery1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridQuery1.BackColor = System.Drawing.SystemColors.Window;
            this.gridQuery1.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridQuery1.CellButtonImage")));
            this.gridQuery1.Colmns = null;
            this.gridQuery1.ColumnInfo = "1,1,0,0,0,75,Columns:";
            this.gridQuery1.CopyOperation = false;
            this.gridQuery1.DataRows = 8;
            this.gridQuery1.DataTableName = "";
            this.gridQuery1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQuery1.FixedRowHeigth = 21;
            this.gridQuery1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.gridQuery1.GridDataSource = null;
            this.gridQuery1.GridStylesCode = "";
            this.gridQuery1.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridQuery1.Location = new System.Drawing.Point(0, 0);
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.OperationState = 0;
            this.gridQuery1.Print = false;
            this.gridQuery1.ReferenceDataOperation = false;
            this.gridQuery1.Resume = true;
            this.gridQuery1.ReturnData = true;
            this.gridQuery1.RowHeigth = 21;
            this.gridQuery1.Rows.Count = 1;
            this.gridQuery1.SelectColumnName = "";
            this.gridQuery1.ShowDelete = false;
            this.gridQuery1.ShowErrMessage = false;
            this.gridQuery1.ShowFixedRowInput = false;
            this.gridQuery1.ShowInsert = false;
            this.gridQuery1.ShowSelectColumn = false;
            this.gridQuery1.ShowSumGrid = false;
            this.gridQuery1.Size = new System.Drawing.Size(728, 384);
            this.gridQuery1.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5" +
    "{BackColor:ControlDarkDark;ForeColor:White;}\t");
            this.gridQuery1.StylesData = null;
            this.gridQuery1.StylesDataColmns = null;
            this.gridQuery1.StylesDatas = null;
            this.gridQuery1.SumGridBackColor = System.Drawing.Color.Empty;
            this.gridQuery1.SumLabel = "";
            this.gridQuery1.TabIndex = 16;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.panel2.Controls.Add(this.gridQuery1);
            this.panel2.Location = new System.Drawing.Point(0, 88);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(728, 384);
            this.panel2.TabIndex = 17;
            // 
            // PM_StandTblData
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
            this.ClientSize = new System.Drawing.Size(728, 469);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "PM_StandTblData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StateExplain = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PM_StandTblData_KeyDown);
            this.Load += new System.EventHandler(this.PM_StandTblData_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 属性
        /// <summary>
        /// 控件组外观编码
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("控件组外观编码")]
        public string InputControlsStylesCode 
        {
            get { return _InputControlsStylesCode; }
            set { _InputControlsStylesCode = value; }
        }
        /// <summary>
        /// 查询条件代码
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("查询条件代码")]
        public string QueryConditionCode 
        {
            get { return _QueryConditionCode; }
            set { _QueryConditionCode = value; }
        }
        /// <summary>
        /// 查询条件名称
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("查询条件名称")]
        public string QueryConditionName 
        {
            get { return _QueryConditionName; }
            set { _QueryConditionName = value; }
        }
        /// <summary>
        /// 查询条件代码内容
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("查询条件代码内容")]
        public string QueryConditionCodeText 
        {
            get { return _QueryConditionCodeText; }
            set { _QueryConditionCodeText = value; }
        }
        /// <summary>
        /// 查询条件名称内容
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("查询条件名称内容")]
        public string QueryConditionNameText 
        {
            get { return _QueryConditionNameText; }
            set { _QueryConditionNameText = value; }
        }
        /// <summary>
        /// Server端进行查询操作的对象代码
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("Server端进行查询操作的对象代码")]
        public string ServerQueryOperationObjectCode 
        {
            get { return _ServerQueryOperationObjectCode; }
            set { _ServerQueryOperationObjectCode = value; }
        }
        /// <summary>
        /// Server端进行插入操作的对象代码
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("Server端进行插入操作的对象代码")]
        public string ServerInsertOperationObjectCode 
        {
            get { return _ServerInsertOperationObjectCode; }
            set {_ServerInsertOperationObjectCode = value;}
        }
        /// <summary>
        /// Server端进行修改操作的对象代码
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("Server端进行修改操作的对象代码")]
        public string ServerUpdateOperationObjectCode 
        {
            get {return _ServerUpdateOperationObjectCode;}
            set {_ServerUpdateOperationObjectCode = value;}
        }
        /// <summary>
        /// Server端进行删除操作的对象代码
        /// </summary>
        [CategoryAttribute("新增"), DescriptionAttribute("Server端进行删除操作的对象代码")]
        public string ServerDelOperationObjectCode 
        {
            get { return _ServerDelOperationObjectCode; }
            set {_ServerDelOperationObjectCode = value;}
        }
        #endregion

        #region 事件
        private void PM_StandTblData_Load(object sender, System.EventArgs e)
        {
            //查询条件代码
            QueryConditionCode = "StandTblCode";
            //查询条件名称
            QueryConditionName = "StandTblName";
            //Server端进行查询操作的对象代码
            ServerQueryOperationObjectCode = "PM_StandTbl_DataQuery";
            //Server端进行插入操作的对象代码
            ServerInsertOperationObjectCode = "PM_StandTbl_DataInsert";
            //控件组外观编码
            InputControlsStylesCode = "PM_StandTblData";

            //界面通用控件初始化
            this.CommonlyInputInitialize(InputControlsStylesCode, RecordOperationStyle.插入);

            // QueryOperation runs after CommonlyInputInitialize; it looks up the controls named
            // StandTblCode and StandTblName and sets their Text, so those controls must already be
            // on the form.
            QueryOperation();
        }
        /// <summary>
        /// 查询操作
        /// </summary>
        public void QueryOperation()
        {
            //声明表示服务器端公共对象集的变量
            DataSet InDataSet;

            //创建服务器端公共对象集实例对象
            InDataSet = new AccessDataSet().CreatInDataSet(ServerQueryOperationObjectCode);

            // The condition is a Name/Value table with one row: for example, with
            // QueryConditionCodeText set to "A01" the server receives the row ("StandTblCode",
            // "A01").
            DataTable QueryCondition = new DataTable("QueryCondition");

            QueryCondition.Columns.Add("Name");
            QueryCondition.Columns.Add("Value");

            DataRow QueryRow = QueryCondition.NewRow();
            QueryRow["Name"] = QueryConditionCode;
            QueryRow["Value"] = QueryConditionCodeText;
            QueryCondition.Rows.Add(QueryRow);

            InDataSet.Tables.Add(QueryCondition);

            DataSet OutDataSet = new DataSet();

            //通过服务器接口进行查询操作，用HxOutDataSet，ResultOutDataTable，ReturnTable三个表与服务器端交互
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
            {
                // On success, HxOutDataTable supplies the column definitions and ReturnTable
                // becomes the grid's rows; the columns are added before the data source is
                // assigned.
                this.gridQuery1.AddColumns(OutDataSet.Tables["HxOutDataTable"]);
                this.gridQuery1.GridDataSource = OutDataSet.Tables["ReturnTable"];

                // The row-0 check runs only when ReturnTable holds a row; an empty result labels
                // the captions. When the first item code is blank, row 0's name is cleared and the
                // ResultOutDataTable name goes into row 1 instead of row 0.
                if (OutDataSet.Tables["ReturnTable"].Rows.Count > 0 && OutDataSet.Tables["ReturnTable"].Rows[0]["VxItemCode"].ToString() == "")
                {
                    gridQuery1[0, "VxItemName"] = "";
                    gridQuery1[1, "VxItemName"] = OutDataSet.Tables["ResultOutDataTable"].Rows[0]["ItemName"].ToString().Trim();
                }
                else
                    gridQuery1[0, "VxItemName"] = OutDataSet.Tables["ResultOutDataTable"].Rows[0]["ItemName"].ToString().Trim();

                // Echoes the condition texts into the controls named by QueryConditionCode and
                // QueryConditionName after every successful load, including reloads from the
                // cancel button.
                ZENLEREX.Win.Common.CommonFunction.FindControl(this,QueryConditionCode).Text = QueryConditionCodeText;       
                ZENLEREX.Win.Common.CommonFunction.FindControl(this,QueryConditionName).Text = QueryConditionNameText;
                
                // Permission is checked after each successful load. Without the right, the grid
                // becomes read-only and Save is disabled, which also blocks F6 because the key
                // handler tests SaveButton.Enabled; nothing here re-enables them.
                if (!SecurityOperation())
                {
                    this.gridQuery1.AllowEditing=false;
                    SaveButton.Enabled=false;
                }
            }
            else
            {//处理错误信息
                // On failure the grid keeps its previous content, and the first row of the reply's
                // Exception table supplies the message shown.
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }

        }
        private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The two separator buttons have no Tag, so clicks on them return here before anything
            // else runs.
            if (e.Button.Tag == null) return;

            // Every tagged button first moves the grid's current row to 0, before the action is
            // chosen.
            gridQuery1.Row = 0;

            switch (e.Button.Tag.ToString())
            {
                case "PrintSetButton":
                    //打印设置操作
                    PrintSetButtonOperation();
                    break;
                case "PrintViewButton":
                    //打印预览操作
                    PrintViewButtonOperation();
                    break;
                case "PrintButton":
                    //打印操作
                    PrintButtonOperation();
                    break;
                case "SaveButton":
                    //保存操作
                    SaveOperation();
                    break;
                case "NoButton":
                    //刷新操作
                    QueryOperation();
                    break;
                case "SysHelpButton":
                    //系统帮助操作
                    SendKeys.Send("{F1}");
                    break;
                case "ExitButton":
                    //退出操作
                    Close();
                    break;
            }    
        }

        /// <summary>
        /// 保存操作
        /// </summary>
        private void SaveOperation()
        {
            //声明服务器端公共对象集的变量
            DataSet InDataSet;

            //创建服务器端公共对象集实例对象
            InDataSet = new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);


            // The code goes to the server in a table named "StandTblCode" with one Code column and
            // one row, unlike the Name/Value condition table the query sends.
            DataTable QueryCondition = new DataTable("StandTblCode");

            QueryCondition.Columns.Add("Code");
            InDataSet.Tables.Add(QueryCondition);
            DataRow QueryRow = QueryCondition.NewRow();
            QueryRow["Code"] = QueryConditionCodeText;
            QueryCondition.Rows.Add(QueryRow);

            //添加表格控件整理过的数据表
            InDataSet.Tables.Add(gridQuery1.GridDataSource);

            //声明一个表示公共操作输出的公共数据集的变量
            DataSet OutDataSet = new DataSet();

            //通过服务器接口进行插入操作，用HxInDataSet，HxOutDataTable，ResultOutDataTable，Exception四个表与服务器端交互
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
            {
                // Success only shows a message; the grid is not reloaded, so it keeps the rows
                // exactly as they were sent.
                MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
            else
            {//错误信息处理
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
            }

        }

        #region 快捷键事件
        //F6保存事件
        private void PM_StandTblData_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F6:
                    // F6 is gated on SaveButton.Enabled, so the permission result from
                    // QueryOperation applies to the shortcut as well as the toolbar.
                    if (SaveButton.Enabled) SaveOperation();
                    break;
                default:
                    break;
            }
        }
        #endregion
        #endregion

        #region 各种操作
        /// <summary>
        /// 打印设置操作
        /// </summary>
        private void PrintSetButtonOperation()
        {
            // Print setup, preview and print all key their settings on InputControlsStylesCode, so
            // Load must have set it first.
            this.PrintSetupOperation(InputControlsStylesCode); 
        }
        /// <summary>
        /// 打印预览操作
        /// </summary>
        private void PrintViewButtonOperation()
        {
            Control controlPrint;
            // The grid is found by its designer Name "gridQuery1"; changing the control's Name
            // would break this lookup for both preview and print.
            controlPrint = ZENLEREX.Win.Common.CommonFunction.FindControl(this, "gridQuery1");
            this.PrintViewOperation(InputControlsStylesCode, controlPrint);
        }
        /// <summary>
        /// 打印操作
        /// </summary>
        private void PrintButtonOperation()
        {
            Control controlPrint;
            controlPrint = ZENLEREX.Win.Common.CommonFunction.FindControl(this, "gridQuery1");
            this.PrintOperation(InputControlsStylesCode, controlPrint);
        }
        /// <summary>
        /// 权限操作
        /// </summary>
        private bool SecurityOperation()
        { 
            // The query right "PM_StandTbl_Query" is checked, and its single result governs both
            // editing and saving; CommonFunction.Security decides it.
            string strMCode = "PM_StandTbl_Query";
            return ZENLEREX.Win.Common.CommonFunction.Security(strMCode);
        }
        #endregion

    }
}
