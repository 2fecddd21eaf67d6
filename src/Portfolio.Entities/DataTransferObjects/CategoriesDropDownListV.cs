/*
 * Holds a category's integer ID and name as two plain settable properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Portfolio.Entities
{
    public class CategoriesDropDownListV
    {
        
        public virtual int ArticleCategoryID { get; set; }
        /// <summary>
        /// Null until assigned; nothing validates it.
        /// </summary>
        public virtual string Name { get; set; }
    }
    
}
