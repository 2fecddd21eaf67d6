/*
 * Models a menu item that can point at one other menu item through MenuItemT2 and its nullable key
 * MenuItemIDID, and lists the items pointing at it in MenuItemT1. Assigning the reference or the
 * key, or changing any of the three collections, triggers a fixup that updates the opposite side
 * in memory. Items in MenuItemMenuCategoryTempTs and MenuTypeTs get this menu item assigned when
 * added, and cleared when removed while still pointing here. The _settingFK flag is raised only
 * inside the key setter and tells FixupMenuItemT2 not to null the key that setter is writing.
 */
namespace Portfolio.Entities
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Xml.Serialization;

    public class MenuItemT
    {
        #region Primitive Properties
    
        public virtual int MenuItemID
        {
            get;
            set;
        }
    
        /// <summary>
        /// Key of the item held in MenuItemT2, or null for none. Example: MenuItemT2 has ID 7 and
        /// this is set to 9. The reference is cleared, its fixup removes this from item 7's
        /// MenuItemT1, _settingFK stops that fixup from nulling the key, and the key becomes 9.
        /// </summary>
        public virtual Nullable<int> MenuItemIDID
        {
            get { return _menuItemIDID; }
            set
            {
                try
                {
                    // Raised before the reference may be cleared, and lowered in finally, so the
                    // flag cannot stay set if the fixup throws.
                    _settingFK = true;
                    // Nullable comparison treats two nulls as equal, so repeating the current
                    // value does nothing.
                    if (_menuItemIDID != value)
                    {
                        // A reference already matching the new key is kept; FixupMenuItemT2 relies
                        // on this when it writes the key back.
                        if (MenuItemT2 != null && MenuItemT2.MenuItemID != value)
                        {
                            MenuItemT2 = null;
                        }
                        _menuItemIDID = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        private Nullable<int> _menuItemIDID;
    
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
    
        public virtual short DepthLevel
        {
            get;
            set;
        }
    
        public virtual int SeqMenu
        {
            get;
            set;
        }
    
        public virtual short Status
        {
            get;
            set;
        }
    
        public virtual bool ActiveFlag
        {
            get;
            set;
        }
    
        public virtual System.DateTime ModifiedDate
        {
            get;
            set;
        }
    
        public virtual System.Guid rowguid
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Created on first read as a FixupCollection hooked to FixupMenuItemMenuCategoryTempTs.
        /// Assigning a non-FixupCollection leaves changes to that collection unsynchronised, and
        /// items already inside an assigned collection are not fixed up.
        /// </summary>
        public virtual ICollection<MenuItemMenuCategoryTempT> MenuItemMenuCategoryTempTs
        {
            get
            {
                if (_menuItemMenuCategoryTempTs == null)
                {
                    var newCollection = new FixupCollection<MenuItemMenuCategoryTempT>();
                    newCollection.CollectionChanged += FixupMenuItemMenuCategoryTempTs;
                    _menuItemMenuCategoryTempTs = newCollection;
                }
                return _menuItemMenuCategoryTempTs;
            }
            set
            {
                if (!ReferenceEquals(_menuItemMenuCategoryTempTs, value))
                {
                    var previousValue = _menuItemMenuCategoryTempTs as FixupCollection<MenuItemMenuCategoryTempT>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMenuItemMenuCategoryTempTs;
                    }
                    _menuItemMenuCategoryTempTs = value;
                    var newValue = value as FixupCollection<MenuItemMenuCategoryTempT>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupMenuItemMenuCategoryTempTs;
                    }
                }
            }
        }
        private ICollection<MenuItemMenuCategoryTempT> _menuItemMenuCategoryTempTs;
    
        /// <summary>
        /// Menu items whose MenuItemT2 is this one, created and rewired the same way as the other
        /// collections.
        /// </summary>
        public virtual ICollection<MenuItemT> MenuItemT1
        {
            get
            {
                if (_menuItemT1 == null)
                {
                    var newCollection = new FixupCollection<MenuItemT>();
                    newCollection.CollectionChanged += FixupMenuItemT1;
                    _menuItemT1 = newCollection;
                }
                return _menuItemT1;
            }
            set
            {
                if (!ReferenceEquals(_menuItemT1, value))
                {
                    var previousValue = _menuItemT1 as FixupCollection<MenuItemT>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMenuItemT1;
                    }
                    _menuItemT1 = value;
                    var newValue = value as FixupCollection<MenuItemT>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupMenuItemT1;
                    }
                }
            }
        }
        private ICollection<MenuItemT> _menuItemT1;
        /// <summary>
        /// True only during MenuItemIDID's setter.
        /// </summary>
        private bool _settingFK = false;
    
        public virtual MenuItemT MenuItemT2
        {
            get
            {
                return _menuItemT2;
            }
            set
            {
                // Same-instance assignments return here, ending the loop when a collection handler
                // assigns the current reference again.
                if (!ReferenceEquals(_menuItemT2, value))
                {
                    var previousValue = _menuItemT2;
                    // Set before the fixup so that the old item's handler, reacting to the
                    // removal, sees this no longer points at it and leaves the new reference
                    // alone.
                    _menuItemT2 = value;
                    FixupMenuItemT2(previousValue);
                }
            }
        }
        private MenuItemT _menuItemT2;
    
        public virtual ICollection<MenuTypeT> MenuTypeTs
        {
            get
            {
                if (_menuTypeTs == null)
                {
                    var newCollection = new FixupCollection<MenuTypeT>();
                    newCollection.CollectionChanged += FixupMenuTypeTs;
                    _menuTypeTs = newCollection;
                }
                return _menuTypeTs;
            }
            set
            {
                if (!ReferenceEquals(_menuTypeTs, value))
                {
                    var previousValue = _menuTypeTs as FixupCollection<MenuTypeT>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMenuTypeTs;
                    }
                    _menuTypeTs = value;
                    var newValue = value as FixupCollection<MenuTypeT>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupMenuTypeTs;
                    }
                }
            }
        }
        private ICollection<MenuTypeT> _menuTypeTs;

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Detaches this from the old item's MenuItemT1, adds it to the new one's unless already
        /// present, and copies the new item's ID into the key; the Contains checks prevent
        /// duplicates.
        /// </summary>
        private void FixupMenuItemT2(MenuItemT previousValue)
        {
            if (previousValue != null && previousValue.MenuItemT1.Contains(this))
            {
                previousValue.MenuItemT1.Remove(this);
            }
    
            if (MenuItemT2 != null)
            {
                if (!MenuItemT2.MenuItemT1.Contains(this))
                {
                    MenuItemT2.MenuItemT1.Add(this);
                }
                if (MenuItemIDID != MenuItemT2.MenuItemID)
                {
                    // Through the key setter, which keeps the reference because its ID now equals
                    // the key.
                    MenuItemIDID = MenuItemT2.MenuItemID;
                }
            }
            else if (!_settingFK)
            {
                // Reached only when the reference was cleared directly; a clear made by the key
                // setter keeps the key it is writing.
                MenuItemIDID = null;
            }
        }
    
        /// <summary>
        /// Sets MenuItemT on each added entry, and clears it on removed entries only when it still
        /// refers to this item, so an entry moved elsewhere is not detached.
        /// </summary>
        private void FixupMenuItemMenuCategoryTempTs(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MenuItemMenuCategoryTempT item in e.NewItems)
                {
                    item.MenuItemT = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MenuItemMenuCategoryTempT item in e.OldItems)
                {
                    if (ReferenceEquals(item.MenuItemT, this))
                    {
                        item.MenuItemT = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Added items are pointed at this one before removed items are handled. Removed items are
        /// cleared only if they still point here.
        /// </summary>
        private void FixupMenuItemT1(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MenuItemT item in e.NewItems)
                {
                    item.MenuItemT2 = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MenuItemT item in e.OldItems)
                {
                    if (ReferenceEquals(item.MenuItemT2, this))
                    {
                        item.MenuItemT2 = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same rule as the other collection handlers, applied to MenuTypeTs and each menu type's
        /// MenuItemT.
        /// </summary>
        private void FixupMenuTypeTs(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MenuTypeT item in e.NewItems)
                {
                    item.MenuItemT = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MenuTypeT item in e.OldItems)
                {
                    if (ReferenceEquals(item.MenuItemT, this))
                    {
                        item.MenuItemT = null;
                    }
                }
            }
        }

        #endregion
    }
}
