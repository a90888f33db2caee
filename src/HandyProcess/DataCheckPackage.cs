namespace HandyProcess
{
    /// <summary>
    /// 包装模式下检查的数据包
    /// </summary>
    public class DataCheckPackage
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="subCodes"></param>
        /// <param name="parentCode"></param>
        public DataCheckPackage(string[] subCodes, string parentCode)
        {
            this.SubCodes = subCodes;
            this.ParentCode = parentCode;
        }

        /// <summary>
        /// 获取子条码数组
        /// </summary>
        public string[] SubCodes { get; private set; }

        /// <summary>
        /// 获取父条码
        /// </summary>
        public string ParentCode { get; private set; }
    }
}
