/*
 * Offers one static method, LoadTreeRWD, which always returns an empty string.
 */
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DBUtility
{
    public class K3_BaseFun
    {
        public static string LoadTreeRWD()
        {
            return "";
        }
    }
}
