/*
 * Edits a single standard-table record in insert, modify, browse or copy mode on top of the common
 * input form. The designer sets the query-one, insert and update object codes. On Load, modify,
 * browse and copy modes fetch the record through QueryOperation and fill the controls. Saving
 * validates, builds an insert or update request from OperationState and sends it; when the form
 * was opened from a browse screen, it re-queries the record to refresh that screen's row. After a
 * save the form closes, except in insert mode, where it stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using System.Data;

namespace ZENLEREX.Client.PM
{
    /// <summary>
    /// 标准表编辑界面
    /// </summary>
    public class PM_StandTblEdit : ZENLEREX.Win.Frm.FrmCommonlyInput
    {
        #region 控件变量
        /// <summary>
        /// Designer 变量
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
        
        #region 初始化
        public PM_StandTblEdit()
        {
        
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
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
            this.CancelOperationButton.Location = new System.Drawing.Point(348, 14);
            this.CancelOperationButton.Name = "CancelOperationButton";
            this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
            this.SaveButton.Location = new System.Drawing.Point(266, 14);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // PM_StandTblEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(410, 271);
            this.InputControlsStylesCode = "PM_StandTblEdit";
            this.Name = "PM_StandTblEdit";
            this.QueryConditionObjectCode = "StandTblCode";
            this.ServerInsertOperationObjectCode = "PM_StandTbl_Insert";
            this.ServerQueryOperationObjectCode = "PM_StandTbl_QueryOne";
            this.ServerUpdateOperationObjectCode = "PM_StandTbl_Update";
            this.Text = "";
            this.OperationStateChange += new System.EventHandler(this.PM_StandTblEdit_OperationStateChange);
            this.Load += new System.EventHandler(this.PM_StandTblEdit_Load);
        }
        #endregion

        #region 数据存取
        /// <summary>
        /// 保存数据操作
        /// </summary>
        /// <returns>返回数据操作成功或失败标志</returns>
        private bool SaveOperation()
        {
            // Returns false without any server call when CommonlyInputDataValidity fails, so
            // nothing is sent for invalid input.
            bool blnSave = false;
            if (!CommonlyInputDataValidity()) return false;
            DataSet InDataSet = null;

            // Only the insert and update modes fill InDataSet; the mode picks the object code, and
            // CommonlyInputGetData adds the form's values to the request.
            if (OperationState == RecordOperationStyle.插入)
            {
                //创建服务器端公共对象集实例对象
                InDataSet = new AccessDataSet().CreatInDataSet(ServerInsertOperationObjectCode);
                //根据模式进行处理的操作，处理过程中向InDataSet中的表集添加信息.
                this.CommonlyInputGetData(InDataSet);
            }
            if (OperationState == RecordOperationStyle.修改)
            {
                //创建服务器端公共对象集实例对象
                InDataSet = new AccessDataSet().CreatInDataSet(ServerUpdateOperationObjectCode);
                //根据模式进行处理的操作，处理过程中向InDataSet中的表集添加信息.
                this.CommonlyInputGetData(InDataSet);
            }
            //声明一个表示公共操作输出的公共数据集的变量
            DataSet OutDataSet = null;
            //通过服务器接口进行添加操作，用HxInDataSet，HxOutDataTable，ResultOutDataTable，Exception四个表与服务器端交互
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet))
            {
                //如果是从数据浏览界面打开则更改数据浏览界面上当前记录数据内容
                if (QueryData != null)
                {
                    //更改数据浏览界面上的当前记录数据内容。
                    UpdateQueryCondition();
                    // After UpdateQueryCondition the record is fetched again and its MainTableName
                    // table is passed to UpdateQueryData, so the browse screen shows the saved
                    // values; a failed re-query still counts the save as done.
                    DataSet OutDataSetQuery;

                    if (QueryOperation(ServerQueryOperationObjectCode, out OutDataSetQuery))
                    {
                        UpdateQueryData(OutDataSetQuery.Tables[MainTableName]);
                    }
                }
                // blnSave becomes true only when Execute succeeds; SaveButton_Click uses it to
                // decide whether to close or stay.
                blnSave = true;
                MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {//处理错误信息
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return blnSave;
        }
        /// <summary>
        /// 浏览数据操作
        /// </summary>
        /// <returns>返回数据操作成功或失败标志</returns>
        private bool BrowseOperation()
        {
            //声明一个表示公共操作输出的公共数据集的变量
            DataSet OutDataSet;
            if (QueryOperation(ServerQueryOperationObjectCode, out OutDataSet))
            {
                // An empty MainTableName table means the record no longer exists on the server;
                // the message is shown and false returned, which Load turns into IsAllowOperation
                // = false.
                if (OutDataSet.Tables[MainTableName].Rows.Count == 0)
                {
                    MessageWindow.Show("当前记录已被删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    //根据模式进行处理的操作，处理过程中从服务器端传回来的公共对象集OutDataSet中的表集提取数据显示在界面上.
                    this.CommonlyInputBrowseData(OutDataSet);
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 查询操作
        /// </summary>
        /// <param name="ObjectCode">对象代码</param>
        /// <param name="OutDataSet">查询数据集</param>
        /// <returns>查询操作成功或失败标志</returns>
        private bool QueryOperation(string ObjectCode,out DataSet OutDataSet)
        {
            // OutDataSet must be assigned before any return and is passed by ref to Execute, so it
            // starts as null.
            OutDataSet = null;
            //创建服务器端公共对象集实例对象
            DataSet InDataSet=new AccessDataSet().CreatInDataSet(ObjectCode);

            //将查询条件添加到公共操作输出的公共数据集中
            InDataSet.Tables.Add(QueryCondition);
            
            //通过服务器接口进行查询操作，用HxInDataSet，HxOutDataTable，ResultOutDataTable三个表与服务器端交互
            if (StaticVariable.sZENLEREXWebService.Execute(InDataSet,ref OutDataSet))
            { 
                //移除所用新添加的QueryCondition数据表
                InDataSet.Tables.Remove("QueryCondition");
                //释放所用资源给服务器
                InDataSet.Dispose();
                // QueryCondition is removed in both branches because a DataTable can belong to
                // only one DataSet; leaving it attached would make the next Add of the same table
                // throw.
                return true;
            }
            else
            {
                //移除所用新添加的QueryCondition数据表
                InDataSet.Tables.Remove("QueryCondition");
                //释放所用资源给服务器
                InDataSet.Dispose();
                //处理错误信息
                MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
                return false;
            }
        }
        #endregion

        #region 事件
        private void PM_StandTblEdit_Load(object sender, System.EventArgs e)
        {
            // Copy mode also loads the existing record so its values fill the controls; plain
            // insert mode starts with empty controls.
            if (OperationState == RecordOperationStyle.修改 || OperationState == RecordOperationStyle.浏览 || Copy)
            {
                if (!BrowseOperation()) IsAllowOperation = false;
            }
        }
        
        /// <summary>
        /// 保存按钮的事件
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
            if (SaveOperation()) 
            {
                if (OperationState == RecordOperationStyle.插入)
                {
                    // A successful insert reassigns insert mode and leaves the form open for the
                    // next record, while the other modes close after saving.
                    OperationState = RecordOperationStyle.插入;
                }
                else
                {
                    this.Close();
                }
            }
        }
        /// <summary>
        /// 取消按钮的事件
        /// </summary>
        private void CancelOperationButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 操作模式变化的事件
        /// </summary>
        private void PM_StandTblEdit_OperationStateChange(object sender, System.EventArgs e)
        {
            // This handler only ever disables Save, for browse mode, and never re-enables it.
            if (OperationState==RecordOperationStyle.浏览) SaveButton.Enabled=false;
        }
        #endregion
    }
}
