/*
 * Entity whose MenuTypeTs collection keeps each child's back-reference in step with membership.
 * The collection is a FixupCollection whose change events run FixupMenuTypeTs: adding a MenuTypeT
 * points its MenuTypeDictionaryT here, and removing one clears that reference only if it still
 * points here. Replacing the whole collection moves the handler from the old collection to the new
 * one.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Portfolio.Entities
{
    public class MenuTypeDictionaryT
    {
        #region Primitive Properties
    
        public virtual int MenuTypeDictionaryID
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
    
        public virtual int Seq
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
    
        public virtual ICollection<MenuTypeT> MenuTypeTs
        {
            get
            {
                // The getter never returns null. A null field, including one assigned through the
                // setter, is replaced by a new collection with the handler attached.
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
                // A collection of another type is stored but gets no handler, so adding to it or
                // removing from it leaves the children's MenuTypeDictionaryT untouched.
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
    
        private void FixupMenuTypeTs(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Example: Add(t) raises an event with NewItems holding t. Setting
            // t.MenuTypeDictionaryT runs MenuTypeT's fixup, which removes t from its previous
            // dictionary's collection, finds t already here and copies this key into
            // t.MenuTypeDictionaryID.
            if (e.NewItems != null)
            {
                foreach (MenuTypeT item in e.NewItems)
                {
                    item.MenuTypeDictionaryT = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MenuTypeT item in e.OldItems)
                {
                    // A child that has already been moved to another dictionary keeps that new
                    // reference.
                    if (ReferenceEquals(item.MenuTypeDictionaryT, this))
                    {
                        item.MenuTypeDictionaryT = null;
                    }
                }
            }
        }

        #endregion

    }
}
