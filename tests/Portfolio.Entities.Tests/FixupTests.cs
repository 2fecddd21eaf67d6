/*
 * Builds entities in memory with no context and checks that setting either end of a relationship,
 * or adding to, removing from or clearing the collection end, updates the other end and the
 * foreign key. The first test covers article and category. The second covers the self-referencing
 * category tree, where ArticleCategoryT1 holds children, ArticleCategoryT2 is the parent and
 * ArticleCategoryIDID is the parent key.
 */
using Portfolio.Entities;
using Xunit;

namespace Portfolio.Entities.Tests
{
    // Both ends of a relationship and its FK stay in step, with no database.
    public class FixupTests
    {
        [Fact]
        public void ArticleAndCategoryEndsStayInStep()
        {
            var category = new ArticleCategoryT { ArticleCategoryID = 7 };
            var article = new ArticleT();

            article.ArticleCategoryT = category;
            Assert.Contains(article, category.ArticleTs);
            Assert.Equal(7, article.ArticleCategoryID);

            // The article is already in the collection from setting its reference, so adding it
            // again must not make a duplicate.
            category.ArticleTs.Add(article);
            Assert.Single(category.ArticleTs);

            category.ArticleTs.Remove(article);
            Assert.Null(article.ArticleCategoryT);

            category.ArticleTs.Add(article);
            // Clear must also null each article's reference, not just empty the list.
            category.ArticleTs.Clear();
            Assert.Null(article.ArticleCategoryT);
            Assert.Empty(category.ArticleTs);
        }

        [Fact]
        public void CategoryTreeEndsAndForeignKeyStayInStep()
        {
            var parent = new ArticleCategoryT { ArticleCategoryID = 3 };
            var child = new ArticleCategoryT();

            parent.ArticleCategoryT1.Add(child);
            // Adding the same child twice must leave a single entry.
            parent.ArticleCategoryT1.Add(child);
            Assert.Single(parent.ArticleCategoryT1);
            Assert.Same(parent, child.ArticleCategoryT2);
            Assert.Equal(3, child.ArticleCategoryIDID);

            parent.ArticleCategoryT1.Remove(child);
            Assert.Null(child.ArticleCategoryT2);
            Assert.Null(child.ArticleCategoryIDID);

            child.ArticleCategoryT2 = parent;
            Assert.Contains(child, parent.ArticleCategoryT1);
            parent.ArticleCategoryT1.Clear();
            Assert.Null(child.ArticleCategoryT2);
            Assert.Null(child.ArticleCategoryIDID);
        }
    }
}
