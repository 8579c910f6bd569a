using Zalribex.SYVARIX.Object;

namespace Zalribex.HISFC.Object.MQ
{
    /// <summary>
    /// Message types; the value is the code stored in MQ_INFO.TYPE.
    /// </summary>
    public enum EnumMessageType
    {
        SYSTEM = 1,
        SERVER = 2,
        COMMON = 3
    }

    /// <summary>
    /// [功能描述: 消息类型] ID is the type code (MQ_INFO.TYPE, MQ_COM_TYPESET.MQ_TYPECODE).
    /// </summary>
    public class MessageType : NamedObject
    {
        public string GetName(EnumMessageType type)
        {
            switch (type)
            {
                case EnumMessageType.SYSTEM:
                    return "系统消息";
                case EnumMessageType.SERVER:
                    return "服务消息";
                default:
                    return "普通消息";
            }
        }
    }
}
