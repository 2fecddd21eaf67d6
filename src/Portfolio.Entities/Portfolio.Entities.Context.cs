/*
 * Entity Framework ObjectContext that opens the Portfolio3Entities container and exposes one
 * ObjectSet for each entity and row type, used for querying and tracking. Each constructor turns
 * on lazy loading, so related objects load when a navigation property is first read. Each set is
 * created on first access through CreateObjectSet with its entity set name and cached in a private
 * field, so later reads return the same ObjectSet instance.
 */
namespace Portfolio.Entities
{
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.EntityClient;
    
    public class Portfolio3Entities : ObjectContext
    {
        /// <summary>
        /// The name= form makes Entity Framework look up the actual connection string under this
        /// name in the application configuration.
        /// </summary>
        public const string ConnectionString = "name=Portfolio3Entities";
        /// <summary>
        /// Passed to the base constructor as the default container name, which lets CreateObjectSet
        /// resolve the unqualified set names below.
        /// </summary>
        public const string ContainerName = "Portfolio3Entities";
    
        #region Constructors
    
        public Portfolio3Entities()
            : base(ConnectionString, ContainerName)
        {
            // The option belongs to this instance, so every constructor sets it.
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Accepts a full entity connection string or the name= form, and the container name stays
        /// fixed.
        /// </summary>
        public Portfolio3Entities(string connectionString)
            : base(connectionString, ContainerName)
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Builds on an EntityConnection that already exists instead of resolving one from a
        /// string.
        /// </summary>
        public Portfolio3Entities(EntityConnection connection)
            : base(connection, ContainerName)
        {
            ContextOptions.LazyLoadingEnabled = true;
        }
        #endregion
        #region ObjectSet Properties
    
        private ObjectSet<ArticleCategoryT> _articleCategoryTs;
        public ObjectSet<ArticleCategoryT> ArticleCategoryTs
        {
            // The ?? tests the cache and fills it in one expression. The string must name an
            // entity set in the container, or CreateObjectSet fails.
            get { return _articleCategoryTs  ?? (_articleCategoryTs = CreateObjectSet<ArticleCategoryT>("ArticleCategoryTs")); }
        }
    
        private ObjectSet<ArticleT> _articleTs;
        public ObjectSet<ArticleT> ArticleTs
        {
            get { return _articleTs  ?? (_articleTs = CreateObjectSet<ArticleT>("ArticleTs")); }
        }
    
        private ObjectSet<MenuCategoryT> _menuCategoryTs;
        public ObjectSet<MenuCategoryT> MenuCategoryTs
        {
            get { return _menuCategoryTs  ?? (_menuCategoryTs = CreateObjectSet<MenuCategoryT>("MenuCategoryTs")); }
        }
    
        private ObjectSet<MenuItemMenuCategoryTempT> _menuItemMenuCategoryTempTs;
        public ObjectSet<MenuItemMenuCategoryTempT> MenuItemMenuCategoryTempTs
        {
            get { return _menuItemMenuCategoryTempTs  ?? (_menuItemMenuCategoryTempTs = CreateObjectSet<MenuItemMenuCategoryTempT>("MenuItemMenuCategoryTempTs")); }
        }
    
        private ObjectSet<MenuItemT> _menuItemTs;
        public ObjectSet<MenuItemT> MenuItemTs
        {
            get { return _menuItemTs  ?? (_menuItemTs = CreateObjectSet<MenuItemT>("MenuItemTs")); }
        }
    
        private ObjectSet<MenuTypeDictionaryT> _menuTypeDictionaryTs;
        public ObjectSet<MenuTypeDictionaryT> MenuTypeDictionaryTs
        {
            get { return _menuTypeDictionaryTs  ?? (_menuTypeDictionaryTs = CreateObjectSet<MenuTypeDictionaryT>("MenuTypeDictionaryTs")); }
        }
    
        private ObjectSet<MenuTypeT> _menuTypeTs;
        public ObjectSet<MenuTypeT> MenuTypeTs
        {
            get { return _menuTypeTs  ?? (_menuTypeTs = CreateObjectSet<MenuTypeT>("MenuTypeTs")); }
        }
    
        private ObjectSet<MenuTopView> _menuTopViews;
        public ObjectSet<MenuTopView> MenuTopViews
        {
            get { return _menuTopViews  ?? (_menuTopViews = CreateObjectSet<MenuTopView>("MenuTopViews")); }
        }
    
        private ObjectSet<MenuTopArticleV> _menuTopArticleVs;
        public ObjectSet<MenuTopArticleV> MenuTopArticleVs
        {
            get { return _menuTopArticleVs  ?? (_menuTopArticleVs = CreateObjectSet<MenuTopArticleV>("MenuTopArticleVs")); }
        }
    
        private ObjectSet<ArtilcesGridV> _artilcesGridVs;
        public ObjectSet<ArtilcesGridV> ArtilcesGridVs
        {
            get { return _artilcesGridVs  ?? (_artilcesGridVs = CreateObjectSet<ArtilcesGridV>("ArtilcesGridVs")); }
        }
    
        private ObjectSet<ArtcileCategoriesGridV> _artcileCategoriesGridVs;
        public ObjectSet<ArtcileCategoriesGridV> ArtcileCategoriesGridVs
        {
            get { return _artcileCategoriesGridVs  ?? (_artcileCategoriesGridVs = CreateObjectSet<ArtcileCategoriesGridV>("ArtcileCategoriesGridVs")); }
        }
    
        private ObjectSet<ArticleCategoriesDDLSearchV> _articleCategoriesDDLSearchVs;
        public ObjectSet<ArticleCategoriesDDLSearchV> ArticleCategoriesDDLSearchVs
        {
            // The grid and dropdown row types use the same lazy pattern, even though they carry no
            // navigation properties or fixup.
            get { return _articleCategoriesDDLSearchVs  ?? (_articleCategoriesDDLSearchVs = CreateObjectSet<ArticleCategoriesDDLSearchV>("ArticleCategoriesDDLSearchVs")); }
        }
    
        private ObjectSet<ArticleCategoriesDDLFormV> _articleCategoriesDDLFormVs;
        public ObjectSet<ArticleCategoriesDDLFormV> ArticleCategoriesDDLFormVs
        {
            get { return _articleCategoriesDDLFormVs  ?? (_articleCategoriesDDLFormVs = CreateObjectSet<ArticleCategoriesDDLFormV>("ArticleCategoriesDDLFormVs")); }
        }

        #endregion
    }
}
