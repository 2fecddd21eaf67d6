/*
 * Holds one menu category row as plain properties, plus the collection of link rows
 * (MenuItemMenuCategoryTempT) that tie it to menu items. The collection is created on first read
 * as a FixupCollection, and its CollectionChanged event runs FixupMenuItemMenuCategoryTempTs. That
 * handler keeps each link's MenuCategoryT in step with membership: added links are pointed at this
 * category, and removed links that still point here are cleared. Replacing the collection through
 * the setter moves the handler from the old FixupCollection to the new one. A collection of any
 * other type is stored without a handler, so changes to it are not mirrored onto the links.
 */
namespace Portfolio.Entities {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Collections.Specialized;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class MenuCategoryT
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual int MenuCategoryID
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual string Name
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual string Description
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual Nullable<short> PositionSite
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual int SeqMenuCategory
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual short Status
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual bool ActiveFlag
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual System.DateTime ModifiedDate
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual System.Guid rowguid
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual ICollection<MenuItemMenuCategoryTempT> MenuItemMenuCategoryTempTs
        {
            // Never returns null. If no collection has been stored, or null was assigned, a new
            // hooked FixupCollection is created, so callers can Add straight after construction.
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
                // Assigning the instance already held does nothing, so the handler is not attached
                // a second time and fixup does not run twice per change.
                if (!ReferenceEquals(_menuItemMenuCategoryTempTs, value))
                {
                    // The old collection is unhooked, so later changes to a discarded collection
                    // no longer rewrite the back reference of its links.
                    var previousValue = _menuItemMenuCategoryTempTs as FixupCollection<MenuItemMenuCategoryTempT>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupMenuItemMenuCategoryTempTs;
                    }
                    // Links already inside the new collection are not fixed up here; only changes
                    // made after this assignment reach the handler.
                    _menuItemMenuCategoryTempTs = value;
                    // A plain ICollection such as a List fails this cast and gets no handler, so
                    // adding to it leaves each link's MenuCategoryT as it was.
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
        /// Runs for every change raised by the hooked FixupCollection. NewItems and OldItems are
        /// each checked for null because an event may carry only one of them.
        /// </summary>
        private void FixupMenuItemMenuCategoryTempTs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MenuItemMenuCategoryTempT item in e.NewItems)
                {
                    // Each added link is pointed at this category, even if it pointed at another
                    // category before.
                    item.MenuCategoryT = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (MenuItemMenuCategoryTempT item in e.OldItems)
                {
                    // A link that was already moved to another category before being removed from
                    // this collection keeps that category; only a link still pointing here is
                    // cleared.
                    if (ReferenceEquals(item.MenuCategoryT, this))
                    {
                        item.MenuCategoryT = null;
                    }
                }
            }
        }

        #endregion
    }
}
