// Stands in for the maker's HandyToolkit DBManager: entity classes mapped to tables of a SQLite file through Mono.Data.Sqlite.
using FreeSql;
using FreeSql.DataAnnotations;
using Mono.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace HandyToolkit
{
    /// <summary> SQLite 数据库操作类：表按实体类自动建立 </summary>
    public class DBManager
    {
        /// <summary>
        /// Maps entity classes to tables of one SQLite file and runs selects, inserts, updates and
        /// deletes on them. Each public call goes through Run. Run looks up the cached TableMap of
        /// the type and opens a new connection. The first time this manager uses a type, Run issues
        /// CREATE TABLE IF NOT EXISTS, and then it runs the given action. Writes go through
        /// Execute, with one transaction per call. Calls that take a lambda condition, and the
        /// Instance chain, read the whole table and test each row in memory. They use a compiled
        /// predicate in which string.Contains is replaced by a match that ignores ASCII letter
        /// case.
        /// </summary>
        private readonly string connectionString;
        private readonly HashSet<Type> created = new HashSet<Type>();

        public DBManager(string path)
        {
            path = Path.GetFullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            connectionString = "Data Source=" + path + ";Version=3;";
            Instance = new Query(this);
        }

        /// <summary> 链式查询：Instance.Select&lt;T&gt;().Where(...).ToOne() </summary>
        public IFreeSql Instance { get; }

        public List<T> Select<T>() where T : class
        {
            return Select<T>("");
        }

        /// <summary> 按 SQL 条件查询，条件为空时返回全部 </summary>
        public List<T> Select<T>(string where) where T : class
        {
            return Run<T, List<T>>((conn, map) => Read<T>(conn, map, where).Select(r => r.Item).ToList());
        }

        public List<T> Select<T>(Expression<Func<T, bool>> predicate) where T : class
        {
            return Find(Like.Compile(predicate));
        }

        public int Insert<T>(T entity) where T : class
        {
            return Insert(new List<T> { entity });
        }

        public int Insert<T>(List<T> list) where T : class
        {
            return Run<T, int>((conn, map) =>
            {
                var cols = map.Columns.Where(c => !c.IsIdentity).ToList();
                var sql = $"INSERT INTO {Quote(map.Name)} ({string.Join(", ", cols.Select(c => Quote(c.Name)))}) VALUES ({string.Join(", ", cols.Select((c, i) => "@p" + i))})";
                return Execute(conn, sql, list.Select(x => cols.Select(c => c.Get(x)).ToArray()));
            });
        }

        /// <summary> 按 keys（匿名对象，属性名即键列）修改其余列 </summary>
        public int Update<T>(T entity, object keys) where T : class
        {
            var keyProps = keys?.GetType().GetProperties();
            if (keyProps == null || keyProps.Length == 0)
                throw new ArgumentException("keys must name at least one column", nameof(keys));
            return Run<T, int>((conn, map) =>
            {
                var keyCols = keyProps.Select(p => map.Columns.FirstOrDefault(c => c.Name == p.Name) ?? throw new ArgumentException($"{p.Name} is not a column of {map.Name}", nameof(keys))).ToList();
                var setCols = map.Columns.Where(c => !c.IsIdentity && !keyCols.Contains(c)).ToList();
                var sql = $"UPDATE {Quote(map.Name)} SET {string.Join(", ", setCols.Select((c, i) => $"{Quote(c.Name)} = @p{i}"))} WHERE {string.Join(" AND ", keyCols.Select((c, i) => $"{Quote(c.Name)} = @p{setCols.Count + i}"))}";
                var values = setCols.Select(c => c.Get(entity)).Concat(keyProps.Select(p => ToDb(p.GetValue(keys)))).ToArray();
                return Execute(conn, sql, new[] { values });
            });
        }

        public int Delete<T>(Expression<Func<T, bool>> predicate) where T : class
        {
            var match = Like.Compile(predicate);
            return Run<T, int>((conn, map) =>
            {
                var rowIds = Read<T>(conn, map, "").Where(r => Matches(match, r.Item)).Select(r => new object[] { r.RowId }).ToList();
                return Execute(conn, $"DELETE FROM {Quote(map.Name)} WHERE rowid = @p0", rowIds);
            });
        }

        public int DeleteAll<T>() where T : class
        {
            return Run<T, int>((conn, map) => Execute(conn, $"DELETE FROM {Quote(map.Name)}", new[] { new object[0] }));
        }

        /// <summary> 在内存中按条件筛选整表 </summary>
        internal List<T> Find<T>(Func<T, bool> match) where T : class
        {
            return Select<T>("").Where(x => Matches(match, x)).ToList();
        }

        /// <summary> 条件遇到空值（如 null.Contains）按不匹配处理，与 SQL 的 NULL 一致 </summary>
        private static bool Matches<T>(Func<T, bool> match, T item)
        {
            try { return match(item); }
            catch (NullReferenceException) { return false; }
        }

        private TResult Run<T, TResult>(Func<SqliteConnection, TableMap, TResult> action)
        {
            var map = TableMap.Of(typeof(T));
            using (var conn = new SqliteConnection(connectionString))
            {
                conn.Open();
                lock (created)
                {
                    if (!created.Contains(typeof(T)))
                    {
                        var keys = map.Columns.Where(c => c.IsPrimary && !c.IsIdentity).Select(c => Quote(c.Name)).ToList();
                        var defs = map.Columns.Select(c => $"{Quote(c.Name)} {c.SqlType}{(c.IsIdentity ? " PRIMARY KEY AUTOINCREMENT" : "")}").ToList();
                        if (keys.Count > 0 && !map.Columns.Any(c => c.IsIdentity))
                            defs.Add($"PRIMARY KEY ({string.Join(", ", keys)})");
                        Execute(conn, $"CREATE TABLE IF NOT EXISTS {Quote(map.Name)} ({string.Join(", ", defs)})", new[] { new object[0] });
                        created.Add(typeof(T));
                    }
                }
                return action(conn, map);
            }
        }

        private static List<(long RowId, T Item)> Read<T>(SqliteConnection conn, TableMap map, string where)
        {
            var sql = $"SELECT rowid, {string.Join(", ", map.Columns.Select(c => Quote(c.Name)))} FROM {Quote(map.Name)}";
            if (!string.IsNullOrWhiteSpace(where))
                sql += " WHERE " + where;
            var rows = new List<(long, T)>();
            using (var cmd = new SqliteCommand(sql, conn))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var item = Activator.CreateInstance<T>();
                    for (int i = 0; i < map.Columns.Count; i++)
                        map.Columns[i].Set(item, reader.GetValue(i + 1));
                    rows.Add((reader.GetInt64(0), item));
                }
            }
            return rows;
        }

        /// <summary> 在一个事务中按参数 @p0.. 逐行执行，返回影响行数 </summary>
        private static int Execute(SqliteConnection conn, string sql, IEnumerable<object[]> rows)
        {
            var count = 0;
            using (var tran = conn.BeginTransaction())
            using (var cmd = new SqliteCommand(sql, conn, tran))
            {
                foreach (var row in rows)
                {
                    cmd.Parameters.Clear();
                    for (int i = 0; i < row.Length; i++)
                        cmd.Parameters.Add(new SqliteParameter("@p" + i, row[i]));
                    count += cmd.ExecuteNonQuery();
                }
                tran.Commit();
            }
            return count;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static object ToDb(object value)
        {
            switch (value)
            {
                case null: return DBNull.Value;
                case bool b: return b ? 1L : 0L;
                case Enum e: return Convert.ToInt64(e);
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                default: return value;
            }
        }

        private static object FromDb(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt64(value));
            if (type == typeof(DateTime) && !(value is DateTime))
                return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary> 实体类与表的对应：表名取 [Table(Name)] 或类名，每个可读写公共属性一列 </summary>
        private class TableMap
        {
            private static readonly Dictionary<Type, TableMap> maps = new Dictionary<Type, TableMap>();
            public string Name;
            public List<ColumnMap> Columns;

            public static TableMap Of(Type type)
            {
                lock (maps)
                {
                    if (!maps.TryGetValue(type, out var map))
                    {
                        map = new TableMap
                        {
                            Name = type.GetCustomAttribute<TableAttribute>()?.Name ?? type.Name,
                            Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                                .Select(p => new ColumnMap(p)).ToList()
                        };
                        maps[type] = map;
                    }
                    return map;
                }
            }
        }

        private class ColumnMap
        {
            private readonly PropertyInfo property;
            public readonly string Name, SqlType;
            public readonly bool IsPrimary, IsIdentity;

            public ColumnMap(PropertyInfo property)
            {
                this.property = property;
                Name = property.Name;
                var column = property.GetCustomAttribute<ColumnAttribute>();
                IsPrimary = column?.IsPrimary == true;
                IsIdentity = column?.IsIdentity == true;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type == typeof(string) || type == typeof(DateTime))
                    SqlType = "TEXT";
                else if (type == typeof(bool) || type == typeof(int) || type == typeof(long) || type.IsEnum)
                    SqlType = "INTEGER";
                else if (type == typeof(double))
                    SqlType = "REAL";
                else
                    throw new NotSupportedException($"{property.DeclaringType.Name}.{Name}: type {type.Name} has no column mapping");
            }

            public object Get(object entity)
            {
                return ToDb(property.GetValue(entity));
            }

            public void Set(object entity, object value)
            {
                if (!(value is DBNull))
                    property.SetValue(entity, FromDb(value, property.PropertyType));
            }
        }

        /// <summary> 条件中的 string.Contains 如 SQLite 的 LIKE '%…%'，不分 ASCII 字母大小写 </summary>
        private class Like : ExpressionVisitor
        {
            private static readonly MethodInfo contains = typeof(string).GetMethod("Contains", new[] { typeof(string) });

            public static Func<T, bool> Compile<T>(Expression<Func<T, bool>> predicate)
            {
                return ((Expression<Func<T, bool>>)new Like().Visit(predicate)).Compile();
            }

            protected override Expression VisitMethodCall(MethodCallExpression node)
            {
                return node.Method == contains
                    ? Expression.Call(typeof(Like).GetMethod(nameof(Contains), BindingFlags.Static | BindingFlags.NonPublic), Visit(node.Object), Visit(node.Arguments[0]))
                    : base.VisitMethodCall(node);
            }

            private static bool Contains(string text, string part)
            {
                return Lower(text).Contains(Lower(part));
            }

            // 空值抛出 NullReferenceException，按不匹配处理
            private static string Lower(string text)
            {
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = chars[i] >= 'A' && chars[i] <= 'Z' ? (char)(chars[i] + 32) : chars[i];
                return new string(chars);
            }
        }

        /// <summary> Instance 的实现：Select&lt;T&gt;().Where(...).ToOne() </summary>
        private class Query : IFreeSql
        {
            private readonly DBManager db;

            public Query(DBManager db)
            {
                this.db = db;
            }

            public ISelect<T> Select<T>() where T : class
            {
                return new Selector<T>(db);
            }
        }

        private class Selector<T> : ISelect<T> where T : class
        {
            private readonly DBManager db;
            private Func<T, bool> match = x => true;

            public Selector(DBManager db)
            {
                this.db = db;
            }

            /// <summary>
            /// Each Where is joined to the earlier ones with AND, and ToOne takes the first match
            /// from an in-memory scan of every row. FreeSql instead translates the Where expression
            /// into the SQL WHERE clause that the database runs.
            /// </summary>
            public ISelect<T> Where(Expression<Func<T, bool>> exp)
            {
                var previous = match;
                var next = Like.Compile(exp);
                match = x => previous(x) && next(x);
                return this;
            }

            public T ToOne()
            {
                return db.Find(match).FirstOrDefault();
            }
        }
    }
}
