/*
 * Manager attribute that stores its integer tag as the string Tag and keeps a resource path
 * alongside it.
 */
namespace BDFramework.Mgr
{
    public class DataAttribute : ManagerAtrribute
    {
        public string ResourcePath
        {
            get; private set;
        }

        public DataAttribute(int tag,string resPath )
        {
            LoadManagerAtrribute(tag.ToString());
            ResourcePath = resPath;
        }
    }
}
