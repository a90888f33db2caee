// Stands in for the maker's HandyModule FreeSqlManager: the same SQLite manager as HandyToolkit.DBManager.
using HandyToolkit;

namespace HandyModule.Databases
{
    public class FreeSqlManager : DBManager
    {
        public FreeSqlManager(string path) : base(path)
        {
        }
    }
}
