/*
 * Message store contract that MessageDALFactory returns and OracleMessageDAL implements: fetch,
 * list and insert messages, change a status, and look up destination IPs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Zalribex.HISFC.Object.MQ;

namespace Zalribex.HISFC.Management.MQ
{
    public interface IMessageDAL
    {
        Message GetMessage(Message message);

        StringCollection QueryDestIP(Message message);

        IList<Message> QueryMessages();

        int UpdateMessageStatus(Message message, string status);

        int InsertMessage(Message message);
    }

}
