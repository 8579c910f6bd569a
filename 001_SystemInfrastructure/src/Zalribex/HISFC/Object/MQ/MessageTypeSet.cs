/*
 * Plain data holder with no logic; LifeTime and FeeBack are strings, so a caller that compares or
 * adds them must parse them first.
 */
using System;

namespace Zalribex.HISFC.Object.MQ
{
    /// <summary>
    /// [功能描述: 消息类型设置] one row of MQ_COM_TYPESET.
    /// </summary>
    public class MessageTypeSet
    {
        public string MqTypeCode { get; set; }

        public string MqName { get; set; }

        public string LifeTime { get; set; }

        public string FeeBack { get; set; }

        public DateTime OperDate { get; set; }

        public string OperCode { get; set; }
    }
}
