namespace Portfolio.Entities {
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public class ArticleCategoriesDDLFormV
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public virtual int ArticleCategoryID
        {
            // Plain auto-properties with no fixup, unlike ArticleT: setting ArticleCategoryID
            // changes only this value. The tests read these rows ordered by SeqAllCategory and
            // project Name and ArticleCategoryID.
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
        public virtual int SeqAllCategory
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
        public virtual short DepthLevel
        {
            get;
            set;
        }

        #endregion
    }
}
