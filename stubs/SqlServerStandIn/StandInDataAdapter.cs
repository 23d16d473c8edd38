// Stand-in for SQL Server, used by the example and the tests: fills a DataSet from PostgreSQL.
// A function that returns refcursors gives one DataTable per cursor (name, name1, ...).
using System.Data.Common;

namespace SqlServerStandIn
{
    public class StandInDataAdapter : DbDataAdapter
    {
        public StandInDataAdapter()
        {
        }

        public StandInDataAdapter(StandInCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
