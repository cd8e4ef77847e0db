/*
 * Manager attribute that turns an integer tag into the string Tag and also records a resource
 * path.
 */
namespace BDFramework.Mgr
{
    public class NETAttribute : ManagerAtrribute
    {
        public string ResourcePath
        {
            get; private set;
        }

        public NETAttribute(int tag, string resPath )
        {
            LoadManagerAtrribute(tag.ToString());
            ResourcePath = resPath;
        }
    }
}
