/*
 * Models a category whose properties keep both ends of each relationship in step in memory. A
 * category can point at one other category through ArticleCategoryT2 and its nullable key
 * ArticleCategoryIDID, and it lists the categories pointing at it in ArticleCategoryT1. Assigning
 * the reference or the key, or changing either collection, runs a fixup that updates the other
 * side. The article and menu-type collections work the same way: this category is pushed onto each
 * added item and cleared from each removed one. A shared _settingFK flag lets the key setter drop
 * a reference that no longer matches, without the fixup then wiping the key it is about to write.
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

    public class ArticleCategoryT
    {
        #region Primitive Properties
    
        public virtual int ArticleCategoryID
        {
            get;
            set;
        }
    
        /// <summary>
        /// Key of the category held in ArticleCategoryT2, or null for none. Example:
        /// ArticleCategoryT2 is loaded with ID 3 and this is set to 5. Because 3 differs from 5,
        /// ArticleCategoryT2 is cleared, and its fixup detaches this category from the old one's
        /// ArticleCategoryT1. The fixup leaves the key alone because _settingFK is true, and the
        /// key then becomes 5.
        /// </summary>
        public virtual Nullable<int> ArticleCategoryIDID
        {
            get { return _articleCategoryIDID; }
            set
            {
                try
                {
                    // The flag is raised before any reference change, so FixupArticleCategoryT2
                    // knows the key is being set directly and must not reset it to null; the
                    // finally block lowers it even if that fixup throws.
                    _settingFK = true;
                    // Lifted nullable comparison: null equals null, so assigning the current
                    // value, including null again, changes nothing.
                    if (_articleCategoryIDID != value)
                    {
                        // A reference whose ID already equals the new key is kept, which lets
                        // FixupArticleCategoryT2 write the key back without losing the reference.
                        if (ArticleCategoryT2 != null && ArticleCategoryT2.ArticleCategoryID != value)
                        {
                            ArticleCategoryT2 = null;
                        }
                        _articleCategoryIDID = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        private Nullable<int> _articleCategoryIDID;
    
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
    
        public virtual int SeqCategory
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
    
        public virtual int SeqAllCategory
        {
            get;
            set;
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// Categories whose ArticleCategoryT2 is this one. The collection is created on first read
        /// as a FixupCollection wired to FixupArticleCategoryT1, so reading it never returns null
        /// unless null was assigned.
        /// </summary>
        public virtual ICollection<ArticleCategoryT> ArticleCategoryT1
        {
            get
            {
                if (_articleCategoryT1 == null)
                {
                    var newCollection = new FixupCollection<ArticleCategoryT>();
                    newCollection.CollectionChanged += FixupArticleCategoryT1;
                    _articleCategoryT1 = newCollection;
                }
                return _articleCategoryT1;
            }
            // The handler moves from the old collection to the new one only where each is a
            // FixupCollection. A plain ICollection gets no handler, so later changes to it update
            // no items. Items already in the assigned collection are not fixed up.
            set
            {
                if (!ReferenceEquals(_articleCategoryT1, value))
                {
                    var previousValue = _articleCategoryT1 as FixupCollection<ArticleCategoryT>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupArticleCategoryT1;
                    }
                    _articleCategoryT1 = value;
                    var newValue = value as FixupCollection<ArticleCategoryT>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupArticleCategoryT1;
                    }
                }
            }
        }
        private ICollection<ArticleCategoryT> _articleCategoryT1;
        /// <summary>
        /// True only while ArticleCategoryIDID's setter runs; FixupArticleCategoryT2 reads it to
        /// decide whether to null the key.
        /// </summary>
        private bool _settingFK = false;
    
        public virtual ArticleCategoryT ArticleCategoryT2
        {
            get
            {
                return _articleCategoryT2;
            }
            set
            {
                // Assigning the same instance stops here, which also ends the round trip when a
                // collection handler sets the reference back to its current value.
                if (!ReferenceEquals(_articleCategoryT2, value))
                {
                    var previousValue = _articleCategoryT2;
                    // The field is updated before the fixup. When the fixup removes this from the
                    // old category's collection, that category's handler sees this no longer
                    // points at it and does not clear the new reference. When the fixup adds this
                    // to the new category's collection, that handler's assignment is a
                    // same-instance no-op.
                    _articleCategoryT2 = value;
                    FixupArticleCategoryT2(previousValue);
                }
            }
        }
        private ArticleCategoryT _articleCategoryT2;
    
        /// <summary>
        /// Created and rewired like ArticleCategoryT1, but its handler sets
        /// ArticleT.ArticleCategoryT on the articles.
        /// </summary>
        public virtual ICollection<ArticleT> ArticleTs
        {
            get
            {
                if (_articleTs == null)
                {
                    var newCollection = new FixupCollection<ArticleT>();
                    newCollection.CollectionChanged += FixupArticleTs;
                    _articleTs = newCollection;
                }
                return _articleTs;
            }
            set
            {
                if (!ReferenceEquals(_articleTs, value))
                {
                    var previousValue = _articleTs as FixupCollection<ArticleT>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupArticleTs;
                    }
                    _articleTs = value;
                    var newValue = value as FixupCollection<ArticleT>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupArticleTs;
                    }
                }
            }
        }
        private ICollection<ArticleT> _articleTs;
    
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
        /// Detaches this from the old category's ArticleCategoryT1, adds it to the new one's unless
        /// already present, then copies the new category's ID into the key. The Contains checks
        /// keep duplicates out and avoid needless add or remove notifications.
        /// </summary>
        private void FixupArticleCategoryT2(ArticleCategoryT previousValue)
        {
            if (previousValue != null && previousValue.ArticleCategoryT1.Contains(this))
            {
                previousValue.ArticleCategoryT1.Remove(this);
            }
    
            if (ArticleCategoryT2 != null)
            {
                if (!ArticleCategoryT2.ArticleCategoryT1.Contains(this))
                {
                    ArticleCategoryT2.ArticleCategoryT1.Add(this);
                }
                if (ArticleCategoryIDID != ArticleCategoryT2.ArticleCategoryID)
                {
                    // This goes through the key setter; since the reference's ID now equals the
                    // value, that setter keeps the reference.
                    ArticleCategoryIDID = ArticleCategoryT2.ArticleCategoryID;
                }
            }
            else if (!_settingFK)
            {
                // Only clearing the reference directly nulls the key. When the key setter itself
                // cleared it, _settingFK is true and the key being written survives.
                ArticleCategoryIDID = null;
            }
        }
    
        /// <summary>
        /// Points each added category at this one. A removed category is cleared only if it still
        /// points here, so one already moved elsewhere keeps its new reference. Added items are
        /// handled before removed ones, so a replace event runs both.
        /// </summary>
        private void FixupArticleCategoryT1(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ArticleCategoryT item in e.NewItems)
                {
                    item.ArticleCategoryT2 = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ArticleCategoryT item in e.OldItems)
                {
                    if (ReferenceEquals(item.ArticleCategoryT2, this))
                    {
                        item.ArticleCategoryT2 = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Keeps ArticleTs in step with each article's ArticleCategoryT: it is set on added
        /// articles and cleared on removed ones only while it still refers to this category.
        /// </summary>
        private void FixupArticleTs(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (ArticleT item in e.NewItems)
                {
                    item.ArticleCategoryT = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (ArticleT item in e.OldItems)
                {
                    if (ReferenceEquals(item.ArticleCategoryT, this))
                    {
                        item.ArticleCategoryT = null;
                    }
                }
            }
        }
    
        /// <summary>
        /// Same rule as FixupArticleTs, applied to MenuTypeTs and each menu type's
        /// ArticleCategoryT.
        /// </summary>
        private void FixupMenuTypeTs(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MenuTypeT item in e.NewItems)
                {
                    item.ArticleCategoryT = this;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (MenuTypeT item in e.OldItems)
                {
                    if (ReferenceEquals(item.ArticleCategoryT, this))
                    {
                        item.ArticleCategoryT = null;
                    }
                }
            }
        }

        #endregion
    }
}
