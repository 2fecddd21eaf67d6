/*
 * Entity with four parent references, to an article category, an article, a menu item and a menu
 * type dictionary. Each reference is paired with a key property and kept consistent with that
 * parent's MenuTypeTs collection. Setting a reference unlinks this object from the old parent's
 * collection, adds it to the new parent's, and copies the parent's key into the key property.
 * Setting a key that no longer matches the attached parent clears that reference. The _settingFK
 * flag tells the fixups that a key setter caused the clearing, so the nullable ArticleID and
 * ArticleCategoryID are not written to null while a new value is being set.
 */
using System;
using System.Collections.Generic;

namespace Portfolio.Entities
{
    public class MenuTypeT
    {
        #region Primitive Properties
    
        public virtual int MenuTypeID
        {
            get;
            set;
        }
    
        public virtual int MenuTypeDictionaryID
        {
            get { return _menuTypeDictionaryID; }
            set
            {
                try
                {
                    // The flag stays raised for the whole setter and is lowered in finally even if
                    // a fixup throws.
                    _settingFK = true;
                    if (_menuTypeDictionaryID != value)
                    {
                        if (MenuTypeDictionaryT != null && MenuTypeDictionaryT.MenuTypeDictionaryID != value)
                        {
                            MenuTypeDictionaryT = null;
                        }
                        _menuTypeDictionaryID = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        private int _menuTypeDictionaryID;
    
        public virtual int MenuItemID
        {
            get { return _menuItemID; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_menuItemID != value)
                    {
                        if (MenuItemT != null && MenuItemT.MenuItemID != value)
                        {
                            MenuItemT = null;
                        }
                        _menuItemID = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        private int _menuItemID;
    
        public virtual Nullable<int> ArticleID
        {
            get { return _articleID; }
            set
            {
                try
                {
                    // Example: with ArticleT attached and the key at 5, setting ArticleID to 7
                    // clears ArticleT. FixupArticleT removes this object from the article's
                    // MenuTypeTs and, because _settingFK is true, skips nulling the key, so the
                    // key goes straight from 5 to 7 with no nested setter call writing null in
                    // between.
                    _settingFK = true;
                    if (_articleID != value)
                    {
                        if (ArticleT != null && ArticleT.ArticleID != value)
                        {
                            ArticleT = null;
                        }
                        _articleID = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        private Nullable<int> _articleID;
    
        public virtual Nullable<int> ArticleCategoryID
        {
            get { return _articleCategoryID; }
            set
            {
                try
                {
                    _settingFK = true;
                    if (_articleCategoryID != value)
                    {
                        if (ArticleCategoryT != null && ArticleCategoryT.ArticleCategoryID != value)
                        {
                            ArticleCategoryT = null;
                        }
                        _articleCategoryID = value;
                    }
                }
                finally
                {
                    _settingFK = false;
                }
            }
        }
        private Nullable<int> _articleCategoryID;
    
        public virtual int Seq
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
    
        public virtual ArticleCategoryT ArticleCategoryT
        {
            get { return _articleCategoryT; }
            set
            {
                // The field is assigned before fixup, so the fixup sees the new parent through the
                // property. The reference check stops a reassignment of the same object from
                // running fixup again. The other three references work the same way.
                if (!ReferenceEquals(_articleCategoryT, value))
                {
                    var previousValue = _articleCategoryT;
                    _articleCategoryT = value;
                    FixupArticleCategoryT(previousValue);
                }
            }
        }
        private ArticleCategoryT _articleCategoryT;
    
        public virtual ArticleT ArticleT
        {
            get { return _articleT; }
            set
            {
                if (!ReferenceEquals(_articleT, value))
                {
                    var previousValue = _articleT;
                    _articleT = value;
                    FixupArticleT(previousValue);
                }
            }
        }
        private ArticleT _articleT;
    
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
    
        public virtual MenuTypeDictionaryT MenuTypeDictionaryT
        {
            get { return _menuTypeDictionaryT; }
            set
            {
                if (!ReferenceEquals(_menuTypeDictionaryT, value))
                {
                    var previousValue = _menuTypeDictionaryT;
                    _menuTypeDictionaryT = value;
                    FixupMenuTypeDictionaryT(previousValue);
                }
            }
        }
        private MenuTypeDictionaryT _menuTypeDictionaryT;

        #endregion

        /// <summary>
        /// True only while one of the four key setters runs. It is read by FixupArticleCategoryT
        /// and FixupArticleT.
        /// </summary>
        private bool _settingFK = false;

        #region Association Fixup
    
        private void FixupArticleCategoryT(ArticleCategoryT previousValue)
        {
            // Example: moving from category A to category B removes this object from A's
            // MenuTypeTs, adds it to B's if it is absent, and sets ArticleCategoryID to B's key.
            if (previousValue != null && previousValue.MenuTypeTs.Contains(this))
            {
                previousValue.MenuTypeTs.Remove(this);
            }
    
            if (ArticleCategoryT != null)
            {
                if (!ArticleCategoryT.MenuTypeTs.Contains(this))
                {
                    ArticleCategoryT.MenuTypeTs.Add(this);
                }
                if (ArticleCategoryID != ArticleCategoryT.ArticleCategoryID)
                {
                    // The key setter keeps the reference just set, because the reference's own key
                    // equals the new value.
                    ArticleCategoryID = ArticleCategoryT.ArticleCategoryID;
                }
            }
            else if (!_settingFK)
            {
                // Reached when the category reference is set to null directly. The nullable key is
                // cleared as well, so it no longer names the detached category.
                ArticleCategoryID = null;
            }
        }
    
        private void FixupArticleT(ArticleT previousValue)
        {
            if (previousValue != null && previousValue.MenuTypeTs.Contains(this))
            {
                previousValue.MenuTypeTs.Remove(this);
            }
    
            if (ArticleT != null)
            {
                if (!ArticleT.MenuTypeTs.Contains(this))
                {
                    ArticleT.MenuTypeTs.Add(this);
                }
                if (ArticleID != ArticleT.ArticleID)
                {
                    ArticleID = ArticleT.ArticleID;
                }
            }
            else if (!_settingFK)
            {
                ArticleID = null;
            }
        }
    
        /// <summary>
        /// The menu item and dictionary keys are ints, so this fixup and FixupMenuTypeDictionaryT
        /// have no null branch. Clearing either reference leaves its key unchanged.
        /// </summary>
        private void FixupMenuItemT(MenuItemT previousValue)
        {
            if (previousValue != null && previousValue.MenuTypeTs.Contains(this))
            {
                previousValue.MenuTypeTs.Remove(this);
            }
    
            if (MenuItemT != null)
            {
                if (!MenuItemT.MenuTypeTs.Contains(this))
                {
                    MenuItemT.MenuTypeTs.Add(this);
                }
                if (MenuItemID != MenuItemT.MenuItemID)
                {
                    MenuItemID = MenuItemT.MenuItemID;
                }
            }
        }
    
        private void FixupMenuTypeDictionaryT(MenuTypeDictionaryT previousValue)
        {
            if (previousValue != null && previousValue.MenuTypeTs.Contains(this))
            {
                previousValue.MenuTypeTs.Remove(this);
            }
    
            if (MenuTypeDictionaryT != null)
            {
                if (!MenuTypeDictionaryT.MenuTypeTs.Contains(this))
                {
                    MenuTypeDictionaryT.MenuTypeTs.Add(this);
                }
                if (MenuTypeDictionaryID != MenuTypeDictionaryT.MenuTypeDictionaryID)
                {
                    MenuTypeDictionaryID = MenuTypeDictionaryT.MenuTypeDictionaryID;
                }
            }
        }

        #endregion

    }
}
