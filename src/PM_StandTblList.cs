/*
 * A list form whose rows come from the server query named by ServerQueryOperationObjectCode. It
 * runs that query into gridQuery1 on load and sends each row action to a dialog: an editor, a data
 * dialog or a delete. Toolbar clicks, F5, F3, Ctrl+C and grid double-clicks all reach the same
 * operations. Clicks and shortcuts first pass SecurityOperation with the button's Tag string,
 * which is also the switch key for dispatch, so Tag values and case labels must match. Edit and
 * delete first ask the server, through IsDataExist, whether the selected row already holds data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;

namespace ZENLEREX.Client.PM
{
	/// <summary>
	/// PM_StandTblList 的摘要说明。
	/// </summary>
	public class PM_StandTblList : FrmList
	{
        private System.Windows.Forms.ToolBarButton AddButton;
        private System.Windows.Forms.ToolBarButton UpdateButton;
        private System.Windows.Forms.ToolBarButton DelButton;
        private System.Windows.Forms.ToolBarButton ExitButton;
        private System.Windows.Forms.ToolBarButton CopyButton;
        private System.Windows.Forms.ToolBarButton RefreshButton;
        private System.Windows.Forms.ToolBarButton SysHelpButton;
        /// <summary>
        /// The three numbered buttons are separators with no Tag, which is why the click handler
        /// checks Tag for null before calling ToString.
        /// </summary>
        private System.Windows.Forms.ToolBarButton toolBarButton5;
        private System.Windows.Forms.ToolBarButton toolBarButton4;
        private System.Windows.Forms.ToolBarButton BrowseButton;
        private System.Windows.Forms.ToolBarButton DataButton;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PM_StandTblList()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit dispose; base.Dispose runs on
			// both paths.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PM_StandTblList));
            this.CopyButton = new System.Windows.Forms.ToolBarButton();
            this.AddButton = new System.Windows.Forms.ToolBarButton();
            this.UpdateButton = new System.Windows.Forms.ToolBarButton();
            this.DelButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.RefreshButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
            this.ExitButton = new System.Windows.Forms.ToolBarButton();
            this.BrowseButton = new System.Windows.Forms.ToolBarButton();
            this.DataButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
            // 
            // gridQuery1
            // 
            this.gridQuery1.Name = "gridQuery1";
            this.gridQuery1.Rows.Count = 2;
            this.gridQuery1.Size = new System.Drawing.Size(592, 245);
            this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
            // 
            // toolBarBase
            // 
            this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.BrowseButton,
            this.CopyButton,
            this.AddButton,
            this.UpdateButton,
            this.DelButton,
            this.toolBarButton5,
            this.RefreshButton,
            this.toolBarButton4,
            this.DataButton,
            this.toolBarButton1,
            this.SysHelpButton,
            this.ExitButton});
            this.toolBarBase.Name = "toolBarBase";
            this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
            this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
            // 
            // imageListBase
            // 
            this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
            // 
            // TitleBar
            // 
            this.TitleBar.Name = "TitleBar";
            // 
            // CopyButton
            // 
            this.CopyButton.ImageIndex = 7;
            this.CopyButton.Tag = "CopyButton";
            this.CopyButton.Text = "复制";
            this.CopyButton.ToolTipText = "通过复制当前记录内容来新增一条记录(Ctrl+C)";
            // 
            // AddButton
            // 
            this.AddButton.ImageIndex = 3;
            this.AddButton.Tag = "AddButton";
            this.AddButton.Text = "新增";
            this.AddButton.ToolTipText = "新增一条记录(F5)";
            // 
            // UpdateButton
            // 
            this.UpdateButton.ImageIndex = 4;
            this.UpdateButton.Tag = "UpdateButton";
            this.UpdateButton.Text = "修改";
            this.UpdateButton.ToolTipText = "修改当前记录内容(F3)";
            // 
            // DelButton
            // 
            this.DelButton.ImageIndex = 5;
            this.DelButton.Tag = "DelButton";
            this.DelButton.Text = "删除";
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Pushed = true;
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // RefreshButton
            // 
            this.RefreshButton.ImageIndex = 8;
            this.RefreshButton.Tag = "RefreshButton";
            this.RefreshButton.Text = "刷新";
            this.RefreshButton.ToolTipText = "刷新当前表格内容";
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // SysHelpButton
            // 
            this.SysHelpButton.ImageIndex = 9;
            this.SysHelpButton.Tag = "SysHelpButton";
            this.SysHelpButton.Text = "帮助";
            this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
            // 
            // ExitButton
            // 
            this.ExitButton.ImageIndex = 10;
            this.ExitButton.Tag = "ExitButton";
            this.ExitButton.Text = "退出";
            // 
            // BrowseButton
            // 
            this.BrowseButton.ImageIndex = 6;
            this.BrowseButton.Tag = "BrowseButton";
            this.BrowseButton.Text = "浏览";
            this.BrowseButton.ToolTipText = "浏览当前记录详细内容";
            // 
            // DataButton
            // 
            this.DataButton.ImageIndex = 12;
            this.DataButton.Tag = "DataButton";
            this.DataButton.Text = "标准";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // PM_StandTblList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BrowseQueryConditionColmnsCode = "StandTblCode";
            this.ClientSize = new System.Drawing.Size(592, 349);
            this.InputControlsStylesCode = "PM_StandTblList";
            this.Name = "PM_StandTblList";
            this.ServerDelOperationObjectCode = "PM_StandTbl_Delete";
            this.ServerQueryOperationObjectCode = "PM_StandTbl_QueryAll";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PM_StandTblList_KeyDown);
            this.Load += new System.EventHandler(this.PM_StandTblList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion

		/// <summary>
		/// 增加选定行
		/// </summary>
		private void AddRowOperation()
		{				
			// Unlike BrowseRowOperation, this needs no selected row and passes no QueryCondition;
			// the editor gets only the current result table and the insert state.
			PM_StandTblEdit frmBrowse = new PM_StandTblEdit();
            frmBrowse.QueryData = QueryReturnTable;
			frmBrowse.OperationState = RecordOperationStyle.插入; 
			frmBrowse.ShowDialog();
		}

		/// <summary>
		/// 根据不同的操作状态打开编辑窗口
		/// </summary>
		/// <param name="OperationState">操作状态</param>
		private void BrowseRowOperation(int OperationState,bool Copy)
		{			
			// No data row is selected when the grid holds only its fixed rows or the cursor sits
			// on the last fixed row. For example, with one fixed row, Count == 1 or Row == 0 ends
			// the method silently.
			if (((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == gridQuery1.Rows.Fixed -1)))	 
				return;

            // Edit mode is refused once the table holds data; copy and browse go ahead
            // regardless.
            if (OperationState == RecordOperationStyle.修改 && IsDataExist())
            {
                MessageWindow.Show("此标准表已经设置数据,不能修改。请先删除全部数据！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);				
                
                return;
            }

			// The condition is rebuilt here because the browse and copy paths skip IsDataExist,
			// the only earlier place that rebuilds it.
			this.UpdateBrowseRowQueryCondition(); 
			PM_StandTblEdit frmBrowse = new PM_StandTblEdit(); 
            frmBrowse.Copy = Copy;
			frmBrowse.QueryCondition = BrowseRowQueryCondition;
			frmBrowse.OperationState = OperationState ;            
            frmBrowse.QueryData      = QueryReturnTable;			
			frmBrowse.ShowDialog();
		}

        private void DeleteButtonOperation()
        {
            // This uses the same no-selection guard as BrowseRowOperation, so deleting with an
            // empty grid does nothing.
            if (((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == gridQuery1.Rows.Fixed - 1)))	 
				return;

            // When data exists, DeleteOperation runs only on Yes, and No simply returns; without
            // data it runs with no prompt from this method.
            if (IsDataExist())
            {
                if (MessageWindow.Show("此标准表已经设置数据,是否删除全部数据？", StaticVariable.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            	    DeleteOperation();       
            }
            else
                DeleteOperation();       
        }
		#region Event handler
		/// <summary>
		/// 窗体初始化时,执行一次查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PM_StandTblList_Load(object sender, System.EventArgs e)
		{
			QueryOperation();
		}
		/// <summary>
		/// Double-click behaves like the Browse button, but it skips SecurityOperation, which has
		/// no BrowseButton case and would allow it anyway.
		/// </summary>
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			BrowseRowOperation(RecordOperationStyle.浏览,false);
		}

		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            if (e.Button.Tag == null)
                return;

            // A denied check ends the click with no action; keys with no case in
            // SecurityOperation, such as RefreshButton, always pass.
            if (!SecurityOperation(sender, e.Button.Tag.ToString()))
                return;


			switch (e.Button.Tag.ToString())
			{
                case "CopyButton":
                    // Copy opens the editor in add mode prefilled from the current row, which
                    // is why it needs a selected row while Add does not.
                    BrowseRowOperation(RecordOperationStyle.插入, true);
                    break;
				case "AddButton":
					AddRowOperation();
					break;
				case "UpdateButton":
					BrowseRowOperation(RecordOperationStyle.修改,false);
					break;
				case "BrowseButton":
					BrowseRowOperation(RecordOperationStyle.浏览,false);    
					break;
				case "DelButton":
                    DeleteButtonOperation();
					break;
				case "RefreshButton":
					QueryOperation();
					break;
				case "DataButton":
                    DataOperation();
                    // The grid is re-queried only after the data dialog closes, since ShowDialog
                    // blocks until then; the Add, Copy and Update paths do not re-query here.
                    QueryOperation();
					break; 
				case "SysHelpButton":
					// Help is raised by simulating an F1 press; the F1 case in the KeyDown handler
					// is empty, so the form itself does nothing with it.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":
					Close();
					break;					
			}
		}

        private void PM_StandTblList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Each shortcut honours its button's Enabled state and runs the same security check as
            // a click. F5 and F3 need no modifier, while C acts only when Control.ModifierKeys
            // shows Ctrl held.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    if (AddButton.Enabled)
                    {
                        if (!SecurityOperation(sender, AddButton.Tag.ToString()))
                            return;

                        AddRowOperation();
                    }
                    break;
                case Keys.F3:
                    if (UpdateButton.Enabled)
                    {
                        if (!SecurityOperation(sender, UpdateButton.Tag.ToString()))
                            return;

                        BrowseRowOperation(RecordOperationStyle.修改, false);
                    }
                    break;
				case Keys.C:
					if (((Control.ModifierKeys & Keys.Control) == Keys.Control) && (CopyButton.Enabled))
					{
                        if (!SecurityOperation(sender, CopyButton.Tag.ToString()))
                            return;

						BrowseRowOperation(RecordOperationStyle.插入,true);
					}
					break;
                case Keys.F1:
                    break;
            }
        }
		#endregion

        /// <summary>
        /// A blank key returns true, and so does any key without a case here. Copy and Add always
        /// ask CommonFunction.Security with the shared edit code.
        /// </summary>
        private bool SecurityOperation(object sender, string KeyString)
        {
            if (KeyString.Trim() == "")
                return true;

            //标准表-编辑
            string SecurityCode = "PM_StandTbl_Edit";
            switch (KeyString)
            {
                case "CopyButton":
                    return CommonFunction.Security(SecurityCode); 

                case "AddButton":
                    return CommonFunction.Security(SecurityCode);

                case "UpdateButton":
                    // For Update, Delete and Data, an empty selection returns true without a
                    // permission check, so the caller's own guard ends the action quietly.
                    if ((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == gridQuery1.Rows.Fixed - 1))
                        return true;
                
                    return CommonFunction.Security(SecurityCode);

                case "DelButton":
                    if ((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == gridQuery1.Rows.Fixed - 1))
                        return true;
                   
                    return CommonFunction.Security(SecurityCode);

                case "DataButton":
                    if ((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == gridQuery1.Rows.Fixed - 1))
                        return true;

                    return CommonFunction.Security(SecurityCode);
            }

            return true;
        }

        private void DataOperation()
        {
            if ((gridQuery1.Rows.Count == gridQuery1.Rows.Fixed) || (gridQuery1.Row == gridQuery1.Rows.Fixed - 1))
                return;

            PM_StandTblData frmStandTblData = new PM_StandTblData();
            // Code and name come straight from the StandTblCode and StandTblName grid columns, so
            // the list query must return columns with these names.
            frmStandTblData.QueryConditionCodeText = gridQuery1[gridQuery1.Row, "StandTblCode"].ToString();
            frmStandTblData.QueryConditionNameText = gridQuery1[gridQuery1.Row, "StandTblName"].ToString();
            frmStandTblData.ShowDialog();
        }

        /// <summary>
        /// 检查标准表是否设置数据
        /// </summary>
        /// <returns>True: 有数据, False: 没有数据</returns>
        private bool IsDataExist()
        {
            //声明并实例化访问数据存储构件中的数据集类，并读取构建数据集结构   
            AccessDataSet AccessData = new AccessDataSet();
            // CreatInDataSet supplies the request structure for PM_StandTbl_DataExist. The
            // condition table is added as a copy because a DataTable can belong to only one
            // DataSet.
            DataSet PM_StandTblDataExist = AccessData.CreatInDataSet("PM_StandTbl_DataExist");
            
            //填充查询条件数据集
            UpdateBrowseRowQueryCondition();
            PM_StandTblDataExist.Tables.Add(BrowseRowQueryCondition.Copy());

            DataSet PM_StandTblDataExistReturn = null;
            // Execute signals success by its return value and fills the return set through ref. On
            // success, a missing ReturnTable shows an information message and the method returns
            // false.
            if (StaticVariable.sZENLEREXWebService.Execute(PM_StandTblDataExist, ref PM_StandTblDataExistReturn))
            {
                DataTable dtReturnTable = PM_StandTblDataExistReturn.Tables["ReturnTable"];

                if (dtReturnTable != null)
                {
                    //执行查询返回内容并判断
                    if (dtReturnTable.Rows[0]["IsData"].ToString() == "1")
                        return true;
                }
                else
                    MessageWindow.Show("此标准表可能已经被删除。请执行刷新操作！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            else
                //向用户提示操作不成功信息
				MessageWindow.Show(PM_StandTblDataExistReturn.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // This is reached for no data, a missing ReturnTable and a failed call alike, so in
            // each case edit and delete go ahead as if the table were empty.
            return false;
        }
    }
}
