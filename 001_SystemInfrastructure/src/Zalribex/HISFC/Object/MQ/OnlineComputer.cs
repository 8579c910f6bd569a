using System;

namespace Zalribex.HISFC.Object.MQ
{
    /// <summary>
    /// [功能描述: 在线计算机] one row of MQ_ONLINE.
    /// </summary>
    public class OnlineComputer
    {
        public string IP { get; set; }

        public string DeptCode { get; set; }

        public string DeptName { get; set; }

        public DateTime LoninTime { get; set; }

        /// <summary>
        /// 1 = online.
        /// </summary>
        public string OnlineFlag { get; set; }

        /// <summary>
        /// Stored in MQ_ONLINE.HEAD_FLAG.
        /// </summary>
        public string IdentityFlag { get; set; }
    }
}
