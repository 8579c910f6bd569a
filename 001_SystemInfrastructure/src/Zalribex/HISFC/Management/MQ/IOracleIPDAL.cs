/*
 * Internal contract, since it has no access modifier, for MessageIP records: query the entries
 * matching a Message, list them all, and insert, update or delete one.
 */
using System.Collections;
using System.Collections.Generic;
using Zalribex.HISFC.Object.MQ;

namespace Zalribex.HISFC.Management.MQ
{
    /// <summary>
    /// <br>[功能描述: MQ_COM_IPSET数据管理]</br>
    /// </summary>
    interface IOracleIPDAL
    {
        IList<MessageIP> QueryDeptIP(Message message);
        
        int InsertIp(MessageIP messageIp);
        
        IList<MessageIP> QueryIp();
        
        int UpdateIp(MessageIP messageIp);
        
        int DeleteIp(MessageIP messageIp);
    }
}
