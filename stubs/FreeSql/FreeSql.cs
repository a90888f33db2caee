// Stands in for the FreeSql ORM: the mapping attributes and the chained query interfaces the program calls.
using System;
using System.Linq.Expressions;

namespace FreeSql.DataAnnotations
{
    /// <summary> 实体对应的表名 </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    /// <summary> 列的主键、自增标记 </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public bool IsPrimary { get; set; }
        public bool IsIdentity { get; set; }
    }
}

namespace FreeSql
{
    /// <summary> 查询入口 </summary>
    public interface IFreeSql
    {
        ISelect<T> Select<T>() where T : class;
    }

    /// <summary> 链式查询 </summary>
    public interface ISelect<T> where T : class
    {
        ISelect<T> Where(Expression<Func<T, bool>> exp);
        T ToOne();
    }
}
