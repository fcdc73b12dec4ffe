/*
 * Holds one base-data record as public fields, which the view and control classes fill in and
 * read.
 */
namespace DBUtility
{
    public class ClsGy_Base_Model
    {
        public long HItemID;
        public string HNumber;
        public string HHelpCode;
        public string HName;
        public string HShortNumber;
        public bool HEndFlag;
        public bool HStopflag;
        public string HRemark;
        public long HLevel;
        public long HParentID;
        public string HModel;
        public long HUnitID;
        public string HUnitNumber;
        public string HUnitName;

        public long HEntryID;
        /// <summary>
        /// Every new instance starts marked 未使用 (not used) until code assigns another value.
        /// </summary>
        public string HUseFlag = "未使用";
    }
}
