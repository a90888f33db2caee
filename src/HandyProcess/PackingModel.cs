using FreeSql.DataAnnotations;

namespace HandyProcess
{
    [Table(Name = "PackingModel")]
    public class PackingModel
    {
        /// <summary>
        /// 编号，主键，自增长
        /// </summary>
        [Column(IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 封装方式代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 封装方式名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 级数码
        /// </summary>
        public int Level { get; set; }
    }
}
