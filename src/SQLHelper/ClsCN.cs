using System.Data;

namespace SQLHelper
{
    /// <summary>
    /// The main database: connectionStrings entry "ClsCN". The ref overloads are in the base class;
    /// C# allows the out overloads only in a derived class.
    /// </summary>
    public class ClsCN : Pub_Class.ClsSqlHelper
    {
        public ClsCN()
            : base("ClsCN")
        {
        }

        public bool RunProc(string sSql, out string sReturn)
        {
            sReturn = "";
            return RunProc(sSql, ref sReturn);
        }

        public DataSet RunProcReturn(string sSql, string sTableName, out string sReturn)
        {
            sReturn = "";
            return RunProcReturn(sSql, sTableName, ref sReturn);
        }
    }
}
