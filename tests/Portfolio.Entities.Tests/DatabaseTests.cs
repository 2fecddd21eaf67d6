/*
 * Runs the Portfolio3Entities model against a real database. Each test saves a new object graph
 * with SaveChanges and then reads it back in a fresh context, so the values checked come from the
 * database and not from objects the first context still tracks. Rows are told apart from those of
 * other runs by names made unique with Unique, or by the keys that SaveChanges writes back into
 * the saved objects. The LINQ shapes used here cover query translation: filters with negation,
 * descending sort, Take, and projection into a non-entity type. Lazy loading of parent and child
 * ends, identity resolution within one context, update, delete and a refused foreign key are also
 * covered.
 */
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Core.EntityClient;
using System.Linq;
using Xunit;

namespace Portfolio.Entities.Tests
{
    // Queries and saves against the database that db/setup.sh prepares. Each test makes its own rows.
    public class DatabaseTests
    {
        /// <summary>
        /// Appends a new Guid in "N" format, which is 32 hex digits with no hyphens, so for example
        /// "Root" becomes "Root " followed by those digits. This keeps the name distinct across
        /// runs on the same database.
        /// </summary>
        private static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void ModelOpensThroughEachConstructorAndEverySetCanBeQueried()
        {
            // Each of the three constructor overloads must open the model: the default one, the
            // one taking a connection string, and the one taking an EntityConnection.
            var contexts = new[]
            {
                new Portfolio3Entities(),
                new Portfolio3Entities(Portfolio3Entities.ConnectionString),
                new Portfolio3Entities(new EntityConnection(Portfolio3Entities.ConnectionString)),
            };
            foreach (var context in contexts)
            {
                using (context)
                {
                    // Assert.Empty holds only while no category has an ID below zero. The check is
                    // that a filtered query completes through each way of opening the context.
                    Assert.Empty(context.ArticleCategoryTs.Where(c => c.ArticleCategoryID < 0).ToList());
                }
            }
            using (var context = new Portfolio3Entities())
            {
                System.Collections.IEnumerable[] sets =
                {
                    context.ArticleCategoryTs, context.ArticleTs, context.MenuCategoryTs, context.MenuItemMenuCategoryTempTs,
                    context.MenuItemTs, context.MenuTypeDictionaryTs, context.MenuTypeTs, context.MenuTopViews,
                    context.MenuTopArticleVs, context.ArtilcesGridVs, context.ArtcileCategoriesGridVs,
                    context.ArticleCategoriesDDLSearchVs, context.ArticleCategoriesDDLFormVs,
                };
                foreach (var set in sets)
                {
                    // ToList never returns null, so this assertion fails only if enumerating the
                    // set throws. Each view and table is therefore checked just for being
                    // queryable.
                    Assert.NotNull(set.Cast<object>().ToList());
                }
            }
        }

        [Fact]
        public void CategoryTreeIsSavedAndLoadsChildrenAndParentLazily()
        {
            int rootId;
            using (var context = new Portfolio3Entities())
            {
                var root = new ArticleCategoryT { Name = Unique("Root") };
                // The child is linked only through the root's ArticleCategoryT1 collection and its
                // ArticleCategoryIDID is not set. The save must insert the root first and give the
                // child the root's generated key, which the second context checks.
                root.ArticleCategoryT1.Add(new ArticleCategoryT { Name = "Child", DepthLevel = 1 });
                context.ArticleCategoryTs.AddObject(root);
                context.SaveChanges();
                // The generated key is read only after SaveChanges, once it has been written back
                // into the object.
                rootId = root.ArticleCategoryID;
            }
            using (var context = new Portfolio3Entities())
            {
                // A fresh context loads the child collection lazily. Single also checks that
                // exactly one child was saved under this root.
                var child = context.ArticleCategoryTs.First(c => c.ArticleCategoryID == rootId).ArticleCategoryT1.Single();
                Assert.Equal("Child", child.Name);
                Assert.Equal(rootId, child.ArticleCategoryIDID);
            }
            using (var context = new Portfolio3Entities())
            {
                // This finds the child by its parent key, then walks up lazily. The root has no
                // parent, so its own ArticleCategoryT2 is null.
                var child = context.ArticleCategoryTs.First(c => c.ArticleCategoryIDID == rootId);
                Assert.Equal(rootId, child.ArticleCategoryT2.ArticleCategoryID);
                Assert.Null(child.ArticleCategoryT2.ArticleCategoryT2);
            }
        }

        [Fact]
        public void QueriesFilterNegateSortDescendingAndTake()
        {
            var root = new ArticleCategoryT { Name = Unique("Root") };
            using (var context = new Portfolio3Entities())
            {
                // Children are inserted in the order 2, 3, 1, so the result order can come only
                // from the ORDER BY and not from the order of insertion.
                foreach (var seq in new[] { 2, 3, 1 })
                {
                    root.ArticleCategoryT1.Add(new ArticleCategoryT { Name = "Child " + seq, SeqCategory = seq });
                }
                context.ArticleCategoryTs.AddObject(root);
                context.SaveChanges();
            }
            using (var context = new Portfolio3Entities())
            {
                // Trace: the three children have SeqCategory 2, 3 and 1. The filter !(seq >= 3)
                // keeps 2 and 1, descending order gives 2 then 1, and Take(2) keeps both.
                // root.ArticleCategoryID is only an int captured after the first save, so the
                // disposed context does not matter.
                var names = context.ArticleCategoryTs
                    .Where(c => c.ArticleCategoryIDID == root.ArticleCategoryID && !(c.SeqCategory >= 3))
                    .OrderByDescending(c => c.SeqCategory)
                    .Take(2)
                    .Select(c => c.Name)
                    .ToList();
                Assert.Equal(new[] { "Child 2", "Child 1" }, names);
            }
        }

        [Fact]
        public void ArticleIsAddedQueriedChangedAndDeleted()
        {
            int articleId;
            using (var context = new Portfolio3Entities())
            {
                // The article and its new category are saved together. Because the category name
                // is unique, this category holds only this one article.
                var article = new ArticleT { Title = "Draft", ArticleCategoryT = new ArticleCategoryT { Name = Unique("Articles") } };
                context.ArticleTs.AddObject(article);
                context.SaveChanges();
                articleId = article.ArticleID;
            }
            using (var context = new Portfolio3Entities())
            {
                var article = context.ArticleTs.First(a => a.ArticleID == articleId);
                Assert.Equal("Draft", article.Title);
                // Within one context, going article → category → ArticleTs must return the very
                // instance already loaded, not a second copy of the same row.
                Assert.Same(article, article.ArticleCategoryT.ArticleTs.Single());
                // Changing a property of a tracked entity and calling SaveChanges turns into an
                // update of that row. The next context reads it back to confirm the change.
                article.Title = "Published";
                context.SaveChanges();
            }
            using (var context = new Portfolio3Entities())
            {
                var article = context.ArticleTs.First(a => a.ArticleID == articleId);
                Assert.Equal("Published", article.Title);
                context.ArticleTs.DeleteObject(article);
                context.SaveChanges();
            }
            using (var context = new Portfolio3Entities())
            {
                // A fresh context is used so the absence is seen in the database and not in the
                // deleting context's state.
                Assert.Empty(context.ArticleTs.Where(a => a.ArticleID == articleId).ToList());
            }
        }

        [Fact]
        public void MenuTreeIsSavedAndLoadsChildrenAndParentLazily()
        {
            int childId;
            using (var context = new Portfolio3Entities())
            {
                // The parent is reached only through the child's MenuItemT2, yet adding the child
                // saves both.
                var child = new MenuItemT { Name = "Child", MenuItemT2 = new MenuItemT { Name = Unique("Top") } };
                context.MenuItemTs.AddObject(child);
                context.SaveChanges();
                childId = child.MenuItemID;
            }
            using (var context = new Portfolio3Entities())
            {
                var top = context.MenuItemTs.First(m => m.MenuItemID == childId).MenuItemT2;
                Assert.Equal(childId, top.MenuItemT1.Single().MenuItemID);
                // The top item has no parent, so its nullable MenuItemIDID reads back as null.
                Assert.Null(top.MenuItemIDID);
            }
        }

        [Fact]
        public void MenuCategoryLinksItsMenuItems()
        {
            int categoryId, itemId;
            using (var context = new Portfolio3Entities())
            {
                var category = new MenuCategoryT { Name = Unique("Menu") };
                var item = new MenuItemT { Name = "Item" };
                // The link is added through the category's collection, whose fixup sets
                // link.MenuCategoryT to the category. The item is reachable only through the link,
                // so one AddObject saves the category, the item and the link.
                category.MenuItemMenuCategoryTempTs.Add(new MenuItemMenuCategoryTempT { MenuItemT = item, Seq = 4 });
                context.MenuCategoryTs.AddObject(category);
                context.SaveChanges();
                categoryId = category.MenuCategoryID;
                itemId = item.MenuItemID;
            }
            using (var context = new Portfolio3Entities())
            {
                // The link row is found by both of its keys, the item and the category.
                var link = context.MenuItemMenuCategoryTempTs.First(l => l.MenuItemID == itemId && l.MenuCategoryID == categoryId);
                Assert.Equal(4, link.Seq);
                Assert.Equal("Item", link.MenuItemT.Name);
                Assert.Same(link, link.MenuCategoryT.MenuItemMenuCategoryTempTs.Single());
            }
        }

        [Fact]
        public void MenuTypesHangAnArticleOrACategoryOnAMenuItem()
        {
            int itemId;
            using (var context = new Portfolio3Entities())
            {
                var item = new MenuItemT { Name = Unique("Item") };
                var page = new MenuTypeDictionaryT { Name = "Page" };
                var category = new ArticleCategoryT { Name = "Category" };
                // Both menu types share one new dictionary entry. The category is shared between
                // the article's category and the second type. The first type hangs an article and
                // the second a category, and each leaves its other key unset.
                item.MenuTypeTs.Add(new MenuTypeT { Seq = 1, MenuTypeDictionaryT = page, ArticleT = new ArticleT { Title = "Article", ArticleCategoryT = category } });
                item.MenuTypeTs.Add(new MenuTypeT { Seq = 2, MenuTypeDictionaryT = page, ArticleCategoryT = category });
                context.MenuItemTs.AddObject(item);
                context.SaveChanges();
                itemId = item.MenuItemID;
            }
            using (var context = new Portfolio3Entities())
            {
                var types = context.MenuTypeTs.Where(t => t.MenuItemID == itemId).OrderBy(t => t.Seq).ToList();
                Assert.Equal("Article", types[0].ArticleT.Title);
                // The key for the end that was not used stays null in the database.
                Assert.Null(types[0].ArticleCategoryID);
                Assert.Equal("Category", types[1].ArticleCategoryT.Name);
                Assert.Null(types[1].ArticleID);
                // The dictionary entry was created in this test, so exactly the two types saved
                // here refer to it.
                Assert.Equal(2, types[0].MenuTypeDictionaryT.MenuTypeTs.Count);
            }
        }

        [Fact]
        public void ViewsShowTheSavedRows()
        {
            var rootName = Unique("Root");
            ArticleCategoryT root, child;
            ArticleT article;
            MenuItemT item;
            using (var context = new Portfolio3Entities())
            {
                // SeqAllCategory is 2 for the root and 1 for the child. The drop-down query below
                // orders by it, so the child must come first.
                root = new ArticleCategoryT { Name = rootName, SeqAllCategory = 2 };
                child = new ArticleCategoryT { Name = "Child", SeqAllCategory = 1, SeqCategory = 5, ArticleCategoryT2 = root };
                article = new ArticleT { Title = "Article", ArticleCategoryT = child };
                item = new MenuItemT { Name = "Top" };
                item.MenuTypeTs.Add(new MenuTypeT { ArticleT = article, MenuTypeDictionaryT = new MenuTypeDictionaryT { Name = "Page" } });
                // Only the item is added, but root, child, article and dictionary entry are all
                // reachable from it: item → menu type → article → child → root. All of them are
                // saved.
                context.MenuItemTs.AddObject(item);
                context.SaveChanges();
            }
            using (var context = new Portfolio3Entities())
            {
                Assert.Equal("Top", context.MenuTopViews.First(v => v.MenuItemID == item.MenuItemID).Name);
                Assert.Equal("Article", context.MenuTopArticleVs.First(v => v.MenuItemID == item.MenuItemID && v.ArticleID == article.ArticleID).Title);
                var grid = context.ArtilcesGridVs.First(v => v.ArticleID == article.ArticleID);
                Assert.Equal("Child", grid.NameCategory);
                Assert.Equal(5, grid.SeqCategory);
                Assert.Equal(rootName, context.ArtcileCategoriesGridVs.First(v => v.ArticleCategoryID == child.ArticleCategoryID).ParentName);
                Assert.Equal(root.ArticleCategoryID, context.ArticleCategoriesDDLSearchVs.First(v => v.ArticleCategoryID == child.ArticleCategoryID).ArticleCategoryIDID);
                // Trace: the filter keeps the root (SeqAllCategory 2) and the child (1), and
                // ascending order gives Child then the root. Projecting into
                // CategoriesDropDownListV covers a Select into a type that is not an entity set.
                var dropDown = context.ArticleCategoriesDDLFormVs
                    .Where(v => v.ArticleCategoryID == root.ArticleCategoryID || v.ArticleCategoryID == child.ArticleCategoryID)
                    .OrderBy(v => v.SeqAllCategory)
                    .Select(v => new CategoriesDropDownListV { ArticleCategoryID = v.ArticleCategoryID, Name = v.Name })
                    .ToList();
                Assert.Equal(new[] { "Child", rootName }, dropDown.Select(o => o.Name));
                Assert.Equal(child.ArticleCategoryID, dropDown[0].ArticleCategoryID);
            }
        }

        [Fact]
        public void ViewsLeaveOutChildMenuItemsAndGiveRootsNoParentName()
        {
            // The graph is built before any context exists. Only top is added later, so child is
            // saved only because it is linked to top.
            var top = new MenuItemT { Name = Unique("Top") };
            var child = new MenuItemT { Name = "Child", MenuItemT2 = top };
            var category = new ArticleCategoryT { Name = Unique("Root") };
            child.MenuTypeTs.Add(new MenuTypeT { ArticleT = new ArticleT { Title = "Article", ArticleCategoryT = category }, MenuTypeDictionaryT = new MenuTypeDictionaryT { Name = "Page" } });
            using (var context = new Portfolio3Entities())
            {
                context.MenuItemTs.AddObject(top);
                context.SaveChanges();
            }
            using (var context = new Portfolio3Entities())
            {
                // The IDs are read from objects whose context is already disposed; SaveChanges
                // wrote them in before disposal. A menu item with a parent must not appear in
                // either top-level view.
                Assert.Empty(context.MenuTopViews.Where(v => v.MenuItemID == child.MenuItemID).ToList());
                Assert.Empty(context.MenuTopArticleVs.Where(v => v.MenuItemID == child.MenuItemID).ToList());
                // The category has no parent, so the grid view's ParentName for it is null.
                Assert.Null(context.ArtcileCategoriesGridVs.First(v => v.ArticleCategoryID == category.ArticleCategoryID).ParentName);
            }
        }

        [Fact]
        public void ArticleWhoseCategoryDoesNotExistIsRefused()
        {
            using (var context = new Portfolio3Entities())
            {
                // No category has the key -1, so the save is refused. Assert.Throws in xUnit
                // expects exactly UpdateException, not a type derived from it.
                context.ArticleTs.AddObject(new ArticleT { Title = "Orphan", ArticleCategoryID = -1 });
                Assert.Throws<UpdateException>(() => context.SaveChanges());
            }
        }
    }
}
