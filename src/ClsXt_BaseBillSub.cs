/*
 * Holds one detail row of a bill as plain public fields; HInterID ties it to its header, and
 * HEntryID identifies it within the bill.
 */
using System;

namespace DBUtility
{
    /// <summary>
    /// 大类：单据对象(单据体层次)
    /// 
    /// 大类说明：为了统一标准，此类用来扩展单据体的个数，目前HSourceInterID，HSourceEntryID，HSourceBillNo，HSourceBillType这四个字段以后可能取消
    /// </summary>
    public class ClsXt_BaseBillSub
    {
        public long HInterID;
        public long HEntryID;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillNo;
        public string HSourceBillType;

        /// <summary>
        /// A nonzero HRelationQty on any row is what isUse treats as the bill being referenced,
        /// which blocks AbandonCheck.
        /// </summary>
        public double HRelationQty;
        public double HRelationQty_In;
        public double HRelationQty_Out;
        public double HRelationQty_Bad;
        public double HRelationQty_WWOrder;
        public double HRelationMoney;
        public string HRemark;

        public DateTime HEntryCloseDate;//分单关闭日期

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsXt_BaseBillSub()
        {

        }
    }
}
