/*
 * FrmBaseInput indexes its title array by these values, so they must stay 0 to 2.
 */
namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 记录操作状态
	/// </summary>
	public class RecordOperationStyle
	{
		public const int 插入 = 0;
		public const int 修改 = 1;
		public const int 浏览 = 2;
	}
}
