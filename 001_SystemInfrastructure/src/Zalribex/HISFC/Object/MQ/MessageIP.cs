using System;
using Zalribex.SYVARIX.Object;

namespace Zalribex.HISFC.Object.MQ
{
    /// <summary>
    /// Kinds of workstation; the value is the code stored in MQ_COM_IPSET.TYPE.
    /// </summary>
    public enum EnumDestinationType
    {
        ClinicDoctor = 'D',
        Nurse = 'N',
        Pharmacy = 'P',
        ApplianceCheck = 'A',
        Operation = 'O',
        Triage = 'T',
        InpatientPharmacy = 'I'
    }

    /// <summary>
    /// [功能描述: 目标类型] ID is the code stored in MQ_COM_IPSET.TYPE.
    /// </summary>
    public class DestinationType : NamedObject
    {
        public string GetName(EnumDestinationType type)
        {
            switch (type)
            {
                case EnumDestinationType.ClinicDoctor:
                    return "门诊医生";
                case EnumDestinationType.Nurse:
                    return "护士站";
                case EnumDestinationType.Pharmacy:
                    return "药房";
                case EnumDestinationType.ApplianceCheck:
                    return "医技检查";
                case EnumDestinationType.Operation:
                    return "手术室";
                case EnumDestinationType.Triage:
                    return "分诊台";
                default:
                    return "住院药房";
            }
        }
    }

    /// <summary>
    /// [功能描述: 消息IP设置] one row of MQ_COM_IPSET: a workstation and its department.
    /// </summary>
    public class MessageIP
    {
        public string Ip { get; set; }

        public string DeptCode { get; set; }

        public string DeptName { get; set; }

        public string NurseCode { get; set; }

        public string NurseName { get; set; }

        public string ComputerName { get; set; }

        public DestinationType DestinationType { get; set; } = new DestinationType();

        public string Memo { get; set; }

        public bool IsValidFlag { get; set; }

        public DateTime OperDate { get; set; }

        public string OperCode { get; set; }
    }
}
