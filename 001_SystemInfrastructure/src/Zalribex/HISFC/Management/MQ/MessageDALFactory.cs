/*
 * Creates a new OracleMessageDAL on every call, typed as IMessageDAL.
 */
namespace Zalribex.HISFC.Management.MQ
{
    public class MessageDALFactory
    {
        public IMessageDAL CreateMessageDAL() 
        {
            return new OracleMessageDAL();
        }
    }
}
