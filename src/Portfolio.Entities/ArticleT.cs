/*
 * Holds one article record and keeps its links to a category and to menu types consistent in both
 * directions. Changing the category ID drops a category reference that no longer matches it.
 * Assigning a category moves the article between the categories' ArticleTs collections and copies
 * the category's ID. Adding or removing menu types through the observed collection sets or clears
 * each item's ArticleT.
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
    public class ArticleT
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual int ArticleID
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual int ArticleCategoryID
        {
            get { return _articleCategoryID; }
            set
            {
                // Only a real change of the ID does anything, so writing back the same value from
                // the category fixup makes no further calls.
                if (_articleCategoryID != value)
                {
                    // A category reference whose ID differs from the new value is dropped. For
                    // example, with category 5 attached and the ID set to 7, the reference becomes
                    // null and the article leaves category 5's ArticleTs. The ID then stays 7.
                    if (ArticleCategoryT != null && ArticleCategoryT.ArticleCategoryID != value)
                    {
                        ArticleCategoryT = null;
                    }
                    _articleCategoryID = value;
                }
            }
        }
        private int _articleCategoryID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual string Title
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual string Text
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual int SeqArticleCategory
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
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual string SubTitle
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual string SubText
        {
            get;
            set;
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual System.DateTime RegisterDate
        {
            get;
            set;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual ArticleCategoryT ArticleCategoryT
        {
            get { return _articleCategoryT; }
            set
            {
                // This identity check lets the category side assign the same object back during
                // Add without starting another fixup round.
                if (!ReferenceEquals(_articleCategoryT, value))
                {
                    // The old value is kept because the fixup needs it to remove this article from
                    // the collection it is leaving.
                    var previousValue = _articleCategoryT;
                    _articleCategoryT = value;
                    FixupArticleCategoryT(previousValue);
                }
            }
        }
        private ArticleCategoryT _articleCategoryT;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual ICollection<MenuTypeT> MenuTypeTs
        {
            get
            {
                // The collection is created lazily on first read and subscribed at once, so items
                // added through it get their ArticleT set.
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
                    // Only a FixupCollection raises the change events. A plain ICollection
                    // assigned here is stored without a handler, and its items are never linked
                    // back.
                    var previousValue = _menuTypeTs as FixupCollection<MenuTypeT>;
                    if (previousValue != null)
                    {
                        // The old collection is unsubscribed so later edits to it no longer change
                        // menu types on this article.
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
    
        private void FixupArticleCategoryT(ArticleCategoryT previousValue)
        {
            // The Contains checks keep removal and addition from repeating, and they keep the
            // article from appearing twice in a category.
            if (previousValue != null && previousValue.ArticleTs.Contains(this))
            {
                previousValue.ArticleTs.Remove(this);
            }
    
            if (ArticleCategoryT != null)
            {
                if (!ArticleCategoryT.ArticleTs.Contains(this))
                {
                    ArticleCategoryT.ArticleTs.Add(this);
                }
                // Writing the ID after linking goes through the ArticleCategoryID setter. That
                // setter sees a matching ID on the category, so it keeps the reference it was just
                // given.
                if (ArticleCategoryID != ArticleCategoryT.ArticleCategoryID)
                {
                    ArticleCategoryID = ArticleCategoryT.ArticleCategoryID;
                }
            }
        }
    
        /// <summary>
        /// Runs when the subscribed collection raises CollectionChanged. Added items are pointed at
        /// this article, and removed items are detached.
        /// </summary>
        private void FixupMenuTypeTs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (MenuTypeT item in e.NewItems)
                {
                    item.ArticleT = this;
                }
            }
            if (e.OldItems != null)
            {
                foreach (MenuTypeT item in e.OldItems)
                {
                    // A removed item is cleared only if it still points here. An item that already
                    // moved to another article keeps its new owner.
                    if (ReferenceEquals(item.ArticleT, this))
                    {
                        item.ArticleT = null;
                    }
                }
            }
        }

        #endregion
    }
}
