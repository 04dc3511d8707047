/*
 * Reads two system parameters by fixed key through Global.GetSysParm; incStatAnt is true for any
 * value except exactly "N", including empty.
 */
using Share;

namespace Pas_Stat
{
    public class Pas_Parmeters
    {
        public bool incStatAnt()
        {
            return Global.GetSysParm(g_IncStatAnt) != "N";
        }

        public string incStatStatAcct()
        {
            return Global.GetSysParm(g_IncStatStatAcct);
        }

        private string g_IncStatAnt = "IncStatAnt";

        //个人参与医生统计字段
        private string g_IncStatStatAcct = "IncStatStatAcct";
    }
}
