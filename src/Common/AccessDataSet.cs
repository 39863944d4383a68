/*
 * Builds an empty input DataSet for one server object by reading InDataSet.xml from the program
 * folder. Every Table element whose Code matches adds a table whose string columns come from its
 * comma-separated Columns attribute.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 访问数据存储构件的数据集
	/// </summary>
	public class AccessDataSet
	{
		/// <summary>
		/// 按服务器对象代码创建输入数据集，其表结构取自程序目录下的 InDataSet.xml
		/// </summary>
		/// <param name="ObjectCode">服务器对象代码</param>
		public DataSet CreatInDataSet(string ObjectCode)
		{
			DataSet InDataSet = new DataSet(ObjectCode);
			XmlDocument Schema = new XmlDocument();
			Schema.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InDataSet.xml"));
			foreach (XmlElement Table in Schema.DocumentElement.SelectNodes("Table"))
			{
				// A code with no matching Table element yields a DataSet with no tables, so
				// callers that read Tables[0] then fail.
				if (Table.GetAttribute("Code") != ObjectCode) continue;
				DataTable InTable = InDataSet.Tables.Add(Table.GetAttribute("Name"));
				foreach (string Column in Table.GetAttribute("Columns").Split(','))
					InTable.Columns.Add(Column);
			}
			return InDataSet;
		}
	}
}
