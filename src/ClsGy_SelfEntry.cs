
namespace DBUtility
{
    //自定义录入项目
    public class ClsGy_SelfEntry
    {
        /// <summary>
        ///   序列号
        /// </summary>
        public long HSno;
        /// <summary>
        ///   录入项目类型  文本框/日期/下拉列表/复选列表
        /// </summary>
        public string HType; //TextBox/DateTimePicker/ComboBox/CheckBoxList
        /// <summary>
        ///   标题
        /// </summary>
        public string HCaption;
        /// <summary>
        ///   列名
        /// </summary>
        public string HSQLColumnName;
        /// <summary>
        ///   数据类型  VARCHAR/INT/BOOL/DATETIME
        /// </summary>
        public string HDataType;
        /// <summary>
        ///    数据长度
        /// </summary>
        public long HLength;
        /// <summary>
        ///   显示顺序
        /// </summary>
        public int HDisplayNo;
        /// <summary>
        ///   是否系统项目逻辑删除项
        /// </summary>
        public bool HSys;
        /// <summary>
        ///   默认值
        /// </summary>
        public string HDefaultValue;
        /// <summary>
        ///  查询串/查询表
        /// </summary>
        public string HSearch;

        /// <summary>
        ///   必填项目
        /// </summary>
        public bool HMustSave;
        /// <summary>
        ///   查询表，下拉列表选择查询表
        /// </summary>
        public string HSearchTable;
        /// <summary>
        ///   录入表
        /// </summary>
        public string HTable;
    }
    //自定义录入项目值  
    public class ClsGy_SelfEntryValue
    {
        /// <summary>
        ///   自定义录入项目编号
        /// </summary>
        public long HEntryID;
        /// <summary>
        ///   业务单据编号
        /// </summary>
        public long HInterID;
        /// <summary>
        ///   列标题
        /// </summary>
        public string HCaption;
        /// <summary>
        ///   列名
        /// </summary>
        public string HSQLColumnName;
        /// <summary>
        ///   值
        /// </summary>
        public object HValue;
        /// <summary>
        ///   数据类型
        /// </summary>
        public string HDataType;        
    }
}
