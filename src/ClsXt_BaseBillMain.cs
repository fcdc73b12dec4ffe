/*
 * Holds the header fields of one bill as plain public fields with no logic. Several names match
 * the columns that ClsXt_BaseBill stamps and clears, such as HChecker, HCloseMan and HDeleteMan.
 */
using System;

namespace DBUtility
{
    /// <summary>
    /// 大类：单据对象(单据头层次)
    /// 
    /// 大类说明：为了统一标准，此类用来扩展单据头的个数，目前HMainSourceBillNo，HMainSourceBillType，HMainSourceInterID，HMainSourceEntryID这四个字段以后可能取消
    /// </summary>
    public class ClsXt_BaseBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;

        //审计信息
        public string HEmpCode;
        /// <summary>
        /// The audit dates are kept as strings, the same form ClsXt_BaseBill writes when it stamps
        /// check, close and delete dates.
        /// </summary>
        public string HMaker;
        public string HMakeDate;
        public string HUpDater;
        public string HUpDateDate;
        public string HChecker;
        public string HCheckDate;
        public string HBacker;
        public string HBackDate;
        public string HBackRemark;
        public string HCloseMan;
        public string HCloseDate;
        public bool HCloseType;
        public string HDeleteMan;
        public string HDeleteDate;

        public long HBillerID;
        public string HMainSourceBillNo;
        public string HMainSourceBillType;
        public long HMainSourceInterID;
        public long HMainSourceEntryID;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsXt_BaseBillMain()
        {

        }
    }
}
