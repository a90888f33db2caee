/*
 * Plain holders that pair codes with a parent code: one child, several children, or several
 * children each tagged with a group number. Properties are set only by the constructors. The
 * arrays are stored as passed and not copied, so later changes by the caller show through.
 */
namespace HandyProcess
{
    public class SinglePackage
    {
        public SinglePackage(string subCode, string parentCode)
        {
            this.SubCode = subCode;
            this.ParentCode = parentCode;
        }
        public string SubCode { get; private set; }
        public string ParentCode { get; private set; }
    }
    public class GroupPackage
    {
        public GroupPackage(int group, string code)
        {
            this.Group = group;
            this.Code = code;
        }
        public int Group { get; private set; }
        public string Code { get; private set; }
    }
    public class MultiplePackage
    {
        public MultiplePackage(string[] subCodes, string parentCode)
        {
            this.SubCodes = subCodes;
            this.ParentCode = parentCode;
        }
        public string[] SubCodes { get; private set; }
        public string ParentCode { get; private set; }
    }
    public class MultipleGroupPackage
    {
        public MultipleGroupPackage(GroupPackage[] subCodes, string parentCode)
        {
            this.SubCodes = subCodes;
            this.ParentCode = parentCode;
        }
        public GroupPackage[] SubCodes { get; private set; }
        public string ParentCode { get; private set; }
    }
}
