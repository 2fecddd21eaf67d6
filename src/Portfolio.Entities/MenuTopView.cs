/*
 * Holds a menu item's ID, name and description as three plain settable properties, with no
 * references to other entities and no fixup logic, unlike MenuItemT.
 */
namespace Portfolio.Entities
{
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Xml.Serialization;

    public class MenuTopView
    {
        #region Primitive Properties
    
        public virtual int MenuItemID
        {
            get;
            set;
        }
    
        public virtual string Name
        {
            get;
            set;
        }
    
        public virtual string Description
        {
            get;
            set;
        }

        #endregion
    }
}
