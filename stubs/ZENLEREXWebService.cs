// 替身：应用服务器（StaticVariable.sZENLEREXWebService 背后的服务）。
// 在进程内按输入数据集的名称执行标准表的八个服务器对象；数据保存在一个 XML 文件里，
// 文件不存在时从 ItemValue.xml（项目值：列项目与行项目的主数据）开始。
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ZENLEREX.WebService
{
	public class ZENLEREXWebService
	{
		private DataSet Store = new DataSet("Store");
		private string DataFile;

		/// <param name="DataFile">数据文件</param>
		public ZENLEREXWebService(string DataFile)
		{
			this.DataFile = DataFile;
			AddTable("PM_StandTbl", "StandTblCode,StandTblName,HxItemCode,VxItemCode,ItemName");
			AddTable("PM_StandTblData", "StandTblCode,VxItemCode,HxValueCode,Value");
			AddTable("ItemValue", "ItemCode,ValueCode,ValueName");
			Store.ReadXml(File.Exists(DataFile) ? DataFile : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ItemValue.xml"), XmlReadMode.IgnoreSchema);
		}

		/// <summary>
		/// 执行 InDataSet.DataSetName 指定的服务器对象。失败时 OutDataSet 含 Exception 表(Message)
		/// </summary>
		public bool Execute(DataSet InDataSet, ref DataSet OutDataSet)
		{
			OutDataSet = new DataSet();
			try
			{
				switch (InDataSet.DataSetName)
				{
					case "PM_StandTbl_QueryAll":
						OutDataSet.Tables.Add(Select("PM_StandTbl", null, null));
						OutDataSet.Tables[0].TableName = "ReturnTable";
						break;
					case "PM_StandTbl_QueryOne":
						OutDataSet.Tables.Add(Select("PM_StandTbl", "StandTblCode", Condition(InDataSet)));
						break;
					case "PM_StandTbl_Insert":
						Save(InDataSet.Tables["PM_StandTbl"].Rows[0], true);
						break;
					case "PM_StandTbl_Update":
						Save(InDataSet.Tables["PM_StandTbl"].Rows[0], false);
						break;
					case "PM_StandTbl_Delete":
						foreach (DataRow Row in Rows("PM_StandTbl", "StandTblCode", Condition(InDataSet)))
							Row.Delete();
						foreach (DataRow Row in Rows("PM_StandTblData", "StandTblCode", Condition(InDataSet)))
							Row.Delete();
						break;
					case "PM_StandTbl_DataExist":
						if (Rows("PM_StandTbl", "StandTblCode", Condition(InDataSet)).Count == 0)
							break;
						DataTable ReturnTable = OutDataSet.Tables.Add("ReturnTable");
						ReturnTable.Columns.Add("IsData");
						ReturnTable.Rows.Add(Rows("PM_StandTblData", "StandTblCode", Condition(InDataSet)).Count > 0 ? "1" : "0");
						break;
					case "PM_StandTbl_DataQuery":
						DataQuery(StandTbl(Condition(InDataSet)), OutDataSet);
						break;
					case "PM_StandTbl_DataInsert":
						DataInsert(InDataSet);
						break;
					default:
						throw new Exception("服务器对象[" + InDataSet.DataSetName + "]不存在！");
				}
				if (Store.HasChanges())
				{
					Store.AcceptChanges();
					Store.WriteXml(DataFile);
				}
				return true;
			}
			catch (Exception ex)
			{
				Store.RejectChanges();
				OutDataSet = new DataSet();
				DataTable Exception = OutDataSet.Tables.Add("Exception");
				Exception.Columns.Add("Message");
				Exception.Rows.Add(ex.Message);
				return false;
			}
		}

		private void AddTable(string TableName, string Columns)
		{
			DataTable Table = Store.Tables.Add(TableName);
			foreach (string Column in Columns.Split(','))
				Table.Columns.Add(Column);
		}

		/// <summary>
		/// 查询条件(Name = StandTblCode)的值
		/// </summary>
		private string Condition(DataSet InDataSet)
		{
			foreach (DataRow Row in InDataSet.Tables["QueryCondition"].Rows)
				if (Row["Name"].ToString() == "StandTblCode")
					return Row["Value"].ToString();
			return "";
		}

		/// <summary>
		/// 列值等于 Value 的行；Column 为 null 时为全部行
		/// </summary>
		private List<DataRow> Rows(string TableName, string Column, string Value)
		{
			List<DataRow> Found = new List<DataRow>();
			foreach (DataRow Row in Store.Tables[TableName].Rows)
				if (Column == null || Row[Column].ToString() == Value)
					Found.Add(Row);
			return Found;
		}

		private DataTable Select(string TableName, string Column, string Value)
		{
			DataTable Result = Store.Tables[TableName].Clone();
			foreach (DataRow Row in Rows(TableName, Column, Value))
				Result.ImportRow(Row);
			return Result;
		}

		private DataRow StandTbl(string Code)
		{
			List<DataRow> Found = Rows("PM_StandTbl", "StandTblCode", Code);
			if (Found.Count == 0)
				throw new Exception("标准表[" + Code + "]不存在！");
			return Found[0];
		}

		/// <summary>
		/// 项目的值；没有值的项目不能作为列项目或行项目
		/// </summary>
		private List<DataRow> ItemValues(string ItemCode)
		{
			List<DataRow> Values = Rows("ItemValue", "ItemCode", ItemCode);
			if (Values.Count == 0)
				throw new Exception("项目[" + ItemCode + "]没有项目值！");
			return Values;
		}

		private void Save(DataRow Input, bool Insert)
		{
			string Code = Input["StandTblCode"].ToString();
			if (Insert && Rows("PM_StandTbl", "StandTblCode", Code).Count > 0)
				throw new Exception("标准表代码[" + Code + "]已经存在！");
			DataRow Row = Insert ? Store.Tables["PM_StandTbl"].NewRow() : StandTbl(Code);
			ItemValues(Input["HxItemCode"].ToString());
			if (Input["VxItemCode"].ToString() != "")
				ItemValues(Input["VxItemCode"].ToString());
			foreach (DataColumn Column in Store.Tables["PM_StandTbl"].Columns)
				Row[Column] = Input[Column.ColumnName];
			if (Insert)
				Store.Tables["PM_StandTbl"].Rows.Add(Row);
		}

		/// <summary>
		/// 交叉表：列为列项目的值，行为行项目的值（没有行项目时为一行空代码；行项目已没有值时没有行）
		/// </summary>
		private void DataQuery(DataRow Table, DataSet OutDataSet)
		{
			DataTable HxOutDataTable = OutDataSet.Tables.Add("HxOutDataTable");
			HxOutDataTable.Columns.Add("ColumnName");
			HxOutDataTable.Columns.Add("Caption");
			HxOutDataTable.Rows.Add("VxItemCode", "代码");
			HxOutDataTable.Rows.Add("VxItemName", "名称");
			foreach (DataRow Value in ItemValues(Table["HxItemCode"].ToString()))
				HxOutDataTable.Rows.Add(Value["ValueCode"], Value["ValueName"]);

			DataTable ReturnTable = OutDataSet.Tables.Add("ReturnTable");
			foreach (DataRow Column in HxOutDataTable.Rows)
				ReturnTable.Columns.Add(Column["ColumnName"].ToString());
			if (Table["VxItemCode"].ToString() == "")
				ReturnTable.Rows.Add("", "");
			else
				foreach (DataRow Value in Rows("ItemValue", "ItemCode", Table["VxItemCode"].ToString()))
					ReturnTable.Rows.Add(Value["ValueCode"], Value["ValueName"]);
			foreach (DataRow Data in Rows("PM_StandTblData", "StandTblCode", Table["StandTblCode"].ToString()))
				foreach (DataRow Row in ReturnTable.Rows)
					if (Row["VxItemCode"].ToString() == Data["VxItemCode"].ToString() && ReturnTable.Columns.Contains(Data["HxValueCode"].ToString()))
						Row[Data["HxValueCode"].ToString()] = Data["Value"];

			DataTable ResultOutDataTable = OutDataSet.Tables.Add("ResultOutDataTable");
			ResultOutDataTable.Columns.Add("ItemName");
			ResultOutDataTable.Rows.Add(Table["ItemName"]);
		}

		/// <summary>
		/// 用表格(ReturnTable)中有值的单元格替换标准表(StandTblCode 表的 Code)的数据
		/// </summary>
		private void DataInsert(DataSet InDataSet)
		{
			string Code = StandTbl(InDataSet.Tables["StandTblCode"].Rows[0]["Code"].ToString())["StandTblCode"].ToString();
			foreach (DataRow Row in Rows("PM_StandTblData", "StandTblCode", Code))
				Row.Delete();
			DataTable Grid = InDataSet.Tables["ReturnTable"];
			foreach (DataRow Row in Grid.Rows)
				foreach (DataColumn Column in Grid.Columns)
					if (Column.ColumnName != "VxItemCode" && Column.ColumnName != "VxItemName" && Row[Column].ToString() != "")
						Store.Tables["PM_StandTblData"].Rows.Add(Code, Row["VxItemCode"], Column.ColumnName, Row[Column]);
		}
	}
}
