/*
 * Holds five public strings describing one bill to select, with no behaviour; callers set and read
 * the fields directly.
 */
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;

namespace DBUtility
{
    public class BillSelect_A3
    {
        public string BillType;
        public string BillTitle;
        public string BillNo;
        //BillMainID  BillSubID存有需要选择的单据内码和子单据内码
        public string BillMainID;
        public string BillSubID;
    }
}
