/*
 * Entity that holds a menu item key and a menu category key together with references to both
 * objects, and keeps the keys, the references and the parents' MenuItemMenuCategoryTempTs
 * collections consistent in memory. Setting a reference moves this object from the old parent's
 * collection to the new one and copies the parent's key into the matching ID property. Setting an
 * ID that differs from the attached parent's key drops that reference first, so the ID and the
 * attached object never disagree.
 */
using System;
using System.Collections.Generic;

namespace Portfolio.Entities
{
    public class MenuItemMenuCategoryTempT
    {
        #region Primitive Properties
    
        public virtual int MenuItemID
        {
            get { return _menuItemID; }
            set
            {
                // Acts only on a real change. An attached MenuItemT with another key is detached,
                // and FixupMenuItemT then removes this object from that item's collection.
                if (_menuItemID != value)
                {
                    if (MenuItemT != null && MenuItemT.MenuItemID != value)
                    {
                        MenuItemT = null;
                    }
                    _menuItemID = value;
                }
            }
        }
        private int _menuItemID;
    
        public virtual int MenuCategoryID
        {
            get { return _menuCategoryID; }
            set
            {
                // Same rule as MenuItemID, applied to the category side.
                if (_menuCategoryID != value)
                {
                    if (MenuCategoryT != null && MenuCategoryT.MenuCategoryID != value)
                    {
                        MenuCategoryT = null;
                    }
                    _menuCategoryID = value;
                }
            }
        }
        private int _menuCategoryID;
    
        public virtual int Seq
        {
            get;
            set;
        }
    
        public virtual DateTime ModifiedDate
        {
            get;
            set;
        }
    
        public virtual Guid rowguid
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        public virtual MenuCategoryT MenuCategoryT
        {
            get { return _menuCategoryT; }
            set
            {
                // The reference check keeps a reassignment of the same object from running fixup
                // again. The field is set before fixup, so the fixup reads the new parent through
                // the property.
                if (!ReferenceEquals(_menuCategoryT, value))
                {
                    var previousValue = _menuCategoryT;
                    _menuCategoryT = value;
                    FixupMenuCategoryT(previousValue);
                }
            }
        }
        private MenuCategoryT _menuCategoryT;
    
        public virtual MenuItemT MenuItemT
        {
            get { return _menuItemT; }
            set
            {
                if (!ReferenceEquals(_menuItemT, value))
                {
                    var previousValue = _menuItemT;
                    _menuItemT = value;
                    FixupMenuItemT(previousValue);
                }
            }
        }
        private MenuItemT _menuItemT;

        #endregion

        #region Association Fixup
    
        private void FixupMenuCategoryT(MenuCategoryT previousValue)
        {
            // Example: moving from category A to category B removes this object from A's
            // collection and adds it to B's if it is absent. MenuCategoryID is then set to B's
            // key, and that setter keeps MenuCategoryT because B's key now equals the value.
            if (previousValue != null && previousValue.MenuItemMenuCategoryTempTs.Contains(this))
            {
                previousValue.MenuItemMenuCategoryTempTs.Remove(this);
            }
    
            if (MenuCategoryT != null)
            {
                if (!MenuCategoryT.MenuItemMenuCategoryTempTs.Contains(this))
                {
                    MenuCategoryT.MenuItemMenuCategoryTempTs.Add(this);
                }
                if (MenuCategoryID != MenuCategoryT.MenuCategoryID)
                {
                    MenuCategoryID = MenuCategoryT.MenuCategoryID;
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupMenuCategoryT for the menu item. Setting the reference to null only unlinks
        /// this object from the old item and leaves MenuItemID unchanged.
        /// </summary>
        private void FixupMenuItemT(MenuItemT previousValue)
        {
            if (previousValue != null && previousValue.MenuItemMenuCategoryTempTs.Contains(this))
            {
                previousValue.MenuItemMenuCategoryTempTs.Remove(this);
            }
    
            if (MenuItemT != null)
            {
                if (!MenuItemT.MenuItemMenuCategoryTempTs.Contains(this))
                {
                    MenuItemT.MenuItemMenuCategoryTempTs.Add(this);
                }
                if (MenuItemID != MenuItemT.MenuItemID)
                {
                    MenuItemID = MenuItemT.MenuItemID;
                }
            }
        }

        #endregion

    }
}
