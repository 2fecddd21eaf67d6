/*
 * Holds one row of flat article-category data for a grid: auto-properties only, with no change
 * tracking, navigation properties or fixup logic. Instances come through the context's
 * ArtcileCategoriesGridVs set, and the virtual members allow the framework to subclass the type.
 */
namespace Portfolio.Entities
{
    public class ArtcileCategoriesGridV
    {
        #region Primitive Properties
    
        public virtual string ParentName
        {
            get;
            set;
        }
    
        public virtual int ArticleCategoryID
        {
            get;
            set;
        }
    
        /// <summary>
        /// Nullable, unlike ArticleCategoryID, so a row may carry no value here.
        /// </summary>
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
    
        public virtual int SeqAllCategory
        {
            get;
            set;
        }

        #endregion

    }
}
