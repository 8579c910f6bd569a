using System;

namespace Zalribex.HISFC.Object.MQ
{
    /// <summary>
    /// [功能描述: 消息] one row of MQ_INFO, with the lifetime and feedback time of its type.
    /// </summary>
    public class Message
    {
        public string Id { get; set; }

        public string MsgName { get; set; }

        public string MsgMemo { get; set; }

        /// <summary>
        /// W = waiting; set by InsertMessage.
        /// </summary>
        public string Status { get; set; }

        public MessageType MessageType { get; set; } = new MessageType();

        public string OriginSystem { get; set; }

        public string TargetSystem { get; set; }

        /// <summary>
        /// Sending department.
        /// </summary>
        public string DeptCode { get; set; }

        public string DeptName { get; set; }

        /// <summary>
        /// Receiving department.
        /// </summary>
        public string TargetDeptCode { get; set; }

        public string TargetDeptName { get; set; }

        public string Index1 { get; set; }

        public string Index2 { get; set; }

        public string OperCode { get; set; }

        public DateTime PublishDateTime { get; set; }

        /// <summary>
        /// Lower values are delivered first.
        /// </summary>
        public int Priority { get; set; }

        public string Msg { get; set; }

        public string Flag { get; set; }

        public string OriginIp { get; set; }

        public string LifeTime { get; set; }

        public string FeedBack { get; set; }
    }
}
