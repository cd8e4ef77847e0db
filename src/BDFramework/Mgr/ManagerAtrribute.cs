/*
 * Attribute base that carries a string Tag. The tag can be passed to the constructor, or set later
 * through LoadManagerAtrribute by subclasses that use the parameterless constructor.
 */
using System;

namespace BDFramework.Mgr
{
    /// <summary>
    /// BDF管理者的 类型标注
    /// </summary>
    public class ManagerAtrribute : Attribute
    {
        /// <summary>
        /// id
        /// </summary>
        public string Tag
        {
            get; private set;
        }

        public ManagerAtrribute(string Id )
        {
            Tag = Id;   
        }
        public ManagerAtrribute()
        {
          
        }

        public void LoadManagerAtrribute(string Id)
        {
            Tag = Id;
        }

     
    }
}
