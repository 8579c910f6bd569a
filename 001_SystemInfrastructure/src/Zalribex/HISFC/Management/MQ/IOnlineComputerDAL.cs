using System.Collections;
using Zalribex.NFC.Management;
using Zalribex.NFC.Function;
using Zalribex.HISFC.Object.MQ;

namespace Zalribex.HISFC.Management.MQ
{
	#region Interface

	/// <summary>
	/// <br>[功能描述: 在线计算机数据管理接口]</br>
	/// </summary>
    public interface IOnlineComputerDAL
	{
		/// <summary>
		/// 查询在线计算机列表
		/// </summary>
		/// <param name="onclineComputer">在线计算机对象</param>
		/// <returns>在线计算机列表(ok)　null(err)</returns>
		ArrayList QuerySenderList(OnlineComputer onclineComputer);

		/// <summary>
		/// 删除在线计算机
		/// </summary>
		/// <param name="onclineComputer">在线计算机对象</param>
		/// <returns>1(OK) 0(无记录) -1(err)</returns>
		int RemoveOnlineComputer(OnlineComputer onclineComputer);

		/// <summary>
		/// 增加在线计算机
		/// </summary>
		/// <param name="onclineComputer">在线计算机对象</param>
		/// <returns>1(OK) 0(无记录) -1(err)</returns>
		int AddOnlineComputer(OnlineComputer onclineComputer);

		/// <summary>
		/// 查询所有在线计算机列表
		/// </summary>
		/// <returns>在线计算机列表(ok)　null(err)</returns>
		ArrayList QueryAllOnlineInfo();
	}

	#endregion
}
