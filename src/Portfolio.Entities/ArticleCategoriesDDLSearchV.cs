/*
 * Holds one row of article-category data for a search dropdown: a smaller flat shape with plain
 * auto-properties and no relationship fixup. Rows are read through the context's
 * ArticleCategoriesDDLSearchVs set.
 */
namespace Portfolio.Entities
{
    public class ArticleCategoriesDDLSearchV
    {
        #region Primitive Properties
    
        public virtual int ArticleCategoryID
        {
            get;
            set;
        }
    
        public virtual int? ArticleCategoryIDID
        {
            get;
            set;
        }
    
        public virtual string Name
        {
            get;
            set;
        }
    
        public virtual int SeqAllCategory
        {
            get;
            set;
        }
    
        public virtual bool ActiveFlag
        {
            get;
            set;
        }
    
        public virtual short DepthLevel
        {
            get;
            set;
        }

        #endregion

    }
}
