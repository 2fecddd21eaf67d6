/*
 * Flat record of an article together with its category's name and sequence, holding only primitive
 * values with no navigation properties or fixup, so setting them updates no other object.
 */
namespace Portfolio.Entities
{
    using System;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Xml.Serialization;

    public class ArtilcesGridV
    {
        #region Primitive Properties
    
        public virtual int ArticleID
        {
            get;
            set;
        }
    
        /// <summary>
        /// Plain int key with no linked ArticleCategoryT, unlike the nullable key-and-reference
        /// pairs in the other entities; nothing here keeps it in step with NameCategory or
        /// SeqCategory.
        /// </summary>
        public virtual int ArticleCategoryID
        {
            get;
            set;
        }
    
        public virtual string Title
        {
            get;
            set;
        }
    
        public virtual string SubTitle
        {
            get;
            set;
        }
    
        public virtual string Text
        {
            get;
            set;
        }
    
        public virtual string SubText
        {
            get;
            set;
        }
    
        public virtual int SeqArticleCategory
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
    
        public virtual string NameCategory
        {
            get;
            set;
        }
    
        public virtual int SeqCategory
        {
            get;
            set;
        }
    
        /// <summary>
        /// Both dates are non-nullable, so an unset one holds DateTime.MinValue.
        /// </summary>
        public virtual System.DateTime RegisterDate
        {
            get;
            set;
        }

        #endregion
    }
}
