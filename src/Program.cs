/*
 * Starts the client. It creates the application server over the configured data file, takes the
 * user's rights from the comma-separated UserRights setting, and runs the list form.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using ZENLEREX.Win.Common;
using ZENLEREX.WebService;

namespace ZENLEREX.Client.PM
{
	/// <summary>
	/// 程序入口
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			//应用服务器的数据文件与登录用户的权限（代替登录）取自程序配置文件
			StaticVariable.sZENLEREXWebService = new ZENLEREXWebService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]));
			StaticVariable.UserRights = ConfigurationManager.AppSettings["UserRights"].Split(',');
			Application.Run(new PM_StandTblList());
		}
	}
}
