/*
 * Builds a small graph of article categories, articles, menu items and menu categories, and stores
 * it with one SaveChanges. It then prints it back through a second context, both by walking
 * navigation properties and by reading several views. It retitles one article, deletes the other
 * and prints the articles grid once more from a third context. Each step opens its own context, so
 * only the two article keys cross between steps.
 */
using System;
using System.Linq;
using Portfolio.Entities;

namespace Portfolio.Example
{
    // Saves a small portfolio in one SaveChanges, reads it back through a new context,
    // then changes one article, deletes the other and shows the articles grid again.
    public static class Program
    {
        /// <summary>
        /// Captured once, so every row written by the first step carries the same ModifiedDate and
        /// RegisterDate.
        /// </summary>
        private static readonly DateTime Now = DateTime.Now;

        public static void Main()
        {
            // Only these keys leave the first context; the later contexts look the articles up
            // again by ID rather than reusing entities from a disposed context.
            int shopId, blogId;
            using (var context = new Portfolio3Entities())
            {
                // Root categories are later found as rows whose ArticleCategoryIDID is null, and
                // children are reached through ArticleCategoryT1. So assigning ArticleCategoryT2 =
                // root on web and desktop is what places them under this one in the printed tree.
                var root = new ArticleCategoryT { Name = "Portfolio", SeqCategory = 1, SeqAllCategory = 1, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid() };
                var web = new ArticleCategoryT { Name = "Web", DepthLevel = 1, SeqCategory = 1, SeqAllCategory = 2, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid(), ArticleCategoryT2 = root };
                var desktop = new ArticleCategoryT { Name = "Desktop", DepthLevel = 1, SeqCategory = 2, SeqAllCategory = 3, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid(), ArticleCategoryT2 = root };
                var shop = new ArticleT { Title = "Shop", SubTitle = "An online shop", SeqArticleCategory = 1, ActiveFlag = true, ModifiedDate = Now, RegisterDate = Now, rowguid = Guid.NewGuid(), ArticleCategoryT = web };
                var blog = new ArticleT { Title = "Blog", SubTitle = "A blog engine", SeqArticleCategory = 2, ActiveFlag = true, ModifiedDate = Now, RegisterDate = Now, rowguid = Guid.NewGuid(), ArticleCategoryT = web };

                // Menu items follow the same shape as categories: projects is a root, and
                // webProjects hangs under it through MenuItemT2.
                var projects = new MenuItemT { Name = "Projects", SeqMenu = 1, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid() };
                var webProjects = new MenuItemT { Name = "Web projects", DepthLevel = 1, SeqMenu = 2, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid(), MenuItemT2 = projects };
                var mainMenu = new MenuCategoryT { Name = "Main menu", SeqMenuCategory = 1, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid() };
                // The Seq on each link row, not the insertion order, decides the order of items
                // when the menu category is printed.
                mainMenu.MenuItemMenuCategoryTempTs.Add(new MenuItemMenuCategoryTempT { Seq = 1, ModifiedDate = Now, rowguid = Guid.NewGuid(), MenuItemT = projects });
                mainMenu.MenuItemMenuCategoryTempTs.Add(new MenuItemMenuCategoryTempT { Seq = 2, ModifiedDate = Now, rowguid = Guid.NewGuid(), MenuItemT = webProjects });
                var page = new MenuTypeDictionaryT { Name = "Page", Seq = 1, ActiveFlag = true, ModifiedDate = Now, rowguid = Guid.NewGuid() };
                // The object is kept in no variable or collection here. It can reach SaveChanges
                // only through relationship fixup from the navigation properties set on it.
                // PrintMenuItem later reads it back through the MenuTypeTs of projects.
                new MenuTypeT { Seq = 1, ModifiedDate = Now, rowguid = Guid.NewGuid(), MenuItemT = projects, MenuTypeDictionaryT = page, ArticleT = shop };
                new MenuTypeT { Seq = 2, ModifiedDate = Now, rowguid = Guid.NewGuid(), MenuItemT = projects, MenuTypeDictionaryT = page, ArticleCategoryT = desktop };

                // Only two objects are added explicitly; the rest of the graph is expected to
                // follow through the references set above.
                context.ArticleCategoryTs.AddObject(root);
                context.MenuCategoryTs.AddObject(mainMenu);
                context.SaveChanges();
                // The keys are read after SaveChanges so they hold the values written back by the
                // insert, not the default 0.
                shopId = shop.ArticleID;
                blogId = blog.ArticleID;
            }

            using (var context = new Portfolio3Entities())
            {
                Console.WriteLine("Article categories:");
                // ToList finishes the root query before PrintCategory starts reading navigation
                // collections, which may run further queries on the same context.
                foreach (var root in context.ArticleCategoryTs.Where(c => c.ArticleCategoryIDID == null).OrderBy(c => c.SeqAllCategory).ToList())
                {
                    PrintCategory(root, "  ");
                }

                Console.WriteLine("Menu:");
                foreach (var item in context.MenuItemTs.Where(m => m.MenuItemIDID == null).OrderBy(m => m.SeqMenu).ToList())
                {
                    PrintMenuItem(item, "  ");
                }

                Console.WriteLine("Menu categories:");
                foreach (var category in context.MenuCategoryTs.OrderBy(c => c.SeqMenuCategory).ToList())
                {
                    // With the data above this prints "Main menu: Projects, Web projects".
                    Console.WriteLine("  " + category.Name + ": " + string.Join(", ", category.MenuItemMenuCategoryTempTs.OrderBy(l => l.Seq).Select(l => l.MenuItemT.Name)));
                }

                Console.WriteLine("MenuTopViews:");
                foreach (var row in context.MenuTopViews.OrderBy(v => v.Name))
                {
                    Console.WriteLine("  " + row.Name);
                }
                Console.WriteLine("MenuTopArticleVs:");
                foreach (var row in context.MenuTopArticleVs.OrderBy(v => v.Title))
                {
                    Console.WriteLine("  " + row.Title + " (" + row.SubTitle + ")");
                }
                PrintArticlesGrid(context);
                Console.WriteLine("ArtcileCategoriesGridVs:");
                foreach (var row in context.ArtcileCategoriesGridVs.OrderBy(v => v.SeqAllCategory))
                {
                    // A category with no parent, such as Portfolio, prints "(none)".
                    Console.WriteLine("  " + row.Name + ", parent: " + (row.ParentName ?? "(none)"));
                }
                Console.WriteLine("ArticleCategoriesDDLSearchVs:");
                foreach (var row in context.ArticleCategoriesDDLSearchVs.OrderBy(v => v.SeqAllCategory))
                {
                    // Indentation grows by two spaces per DepthLevel, so Web at level 1 prints
                    // with four leading spaces against two for Portfolio.
                    Console.WriteLine("  " + new string(' ', 2 * row.DepthLevel) + row.Name);
                }
                Console.WriteLine("ArticleCategoriesDDLFormVs:");
                foreach (var row in context.ArticleCategoriesDDLFormVs.OrderBy(v => v.SeqAllCategory))
                {
                    Console.WriteLine("  " + new string(' ', 2 * row.DepthLevel) + row.Name);
                }
                Console.WriteLine("Drop-down list:");
                var dropDown = context.ArticleCategoriesDDLFormVs.OrderBy(v => v.SeqAllCategory)
                    .Select(v => new CategoriesDropDownListV { ArticleCategoryID = v.ArticleCategoryID, Name = v.Name });
                foreach (var option in dropDown)
                {
                    Console.WriteLine("  " + option.ArticleCategoryID + " = " + option.Name);
                }

                // First throws if the row is gone; both the title change and the delete are sent
                // together by the single SaveChanges below.
                context.ArticleTs.First(a => a.ArticleID == shopId).Title = "Online shop";
                context.ArticleTs.DeleteObject(context.ArticleTs.First(a => a.ArticleID == blogId));
                context.SaveChanges();
            }

            // A fresh context makes the grid show what the database now holds, not entities cached
            // by the previous context.
            using (var context = new Portfolio3Entities())
            {
                Console.WriteLine("After changing one article's title and deleting the other:");
                PrintArticlesGrid(context);
            }
        }

        /// <summary>
        /// Prints a category's own articles before recursing into its children, adding two spaces
        /// per level. This gives Portfolio, then Web with Shop and Blog under it, then Desktop.
        /// </summary>
        private static void PrintCategory(ArticleCategoryT category, string indent)
        {
            Console.WriteLine(indent + category.Name);
            foreach (var article in category.ArticleTs.OrderBy(a => a.SeqArticleCategory))
            {
                Console.WriteLine(indent + "  - article: " + article.Title);
            }
            foreach (var child in category.ArticleCategoryT1.OrderBy(c => c.SeqCategory))
            {
                PrintCategory(child, indent + "  ");
            }
        }

        /// <summary>
        /// Each menu type row prints its article if ArticleT is set, and otherwise its category. It
        /// therefore expects every row to point at one of the two, as both rows created for
        /// Projects do.
        /// </summary>
        private static void PrintMenuItem(MenuItemT item, string indent)
        {
            Console.WriteLine(indent + item.Name);
            foreach (var type in item.MenuTypeTs.OrderBy(t => t.Seq))
            {
                Console.WriteLine(indent + "  - " + type.MenuTypeDictionaryT.Name + ": "
                    + (type.ArticleT != null ? "article " + type.ArticleT.Title : "category " + type.ArticleCategoryT.Name));
            }
            foreach (var child in item.MenuItemT1.OrderBy(m => m.SeqMenu))
            {
                PrintMenuItem(child, indent + "  ");
            }
        }

        /// <summary>
        /// Sorted by category sequence, then by article sequence within the category.
        /// </summary>
        private static void PrintArticlesGrid(Portfolio3Entities context)
        {
            Console.WriteLine("ArtilcesGridVs:");
            foreach (var row in context.ArtilcesGridVs.OrderBy(v => v.SeqCategory).ThenBy(v => v.SeqArticleCategory))
            {
                Console.WriteLine("  " + row.NameCategory + " / " + row.Title + " (" + row.SubTitle + ")");
            }
        }
    }
}
