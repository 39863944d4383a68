using ZENLEREX.WebService;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 系统静态变量
	/// </summary>
	public class StaticVariable
	{
		/// <summary>
		/// 消息窗口标题
		/// </summary>
		public static string MessageBoxTitle = "系统提示";
		/// <summary>
		/// 应用服务器
		/// </summary>
		public static ZENLEREXWebService sZENLEREXWebService;
		/// <summary>
		/// 登录用户的权限代码
		/// </summary>
		public static string[] UserRights = new string[0];
	}
}
