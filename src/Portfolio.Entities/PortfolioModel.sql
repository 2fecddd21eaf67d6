-- PostgreSQL schema of Portfolio3Entities (the replacement for the SQL Server database).
-- db/setup.sh loads it afresh: what an earlier load left is dropped first.
DROP OWNED BY CURRENT_USER;

CREATE TABLE "ArticleCategoryT" (
  "ArticleCategoryID" serial PRIMARY KEY,
  "ArticleCategoryIDID" int4 REFERENCES "ArticleCategoryT",
  "Name" text NOT NULL,
  "Description" text,
  "DepthLevel" int2 NOT NULL,
  "SeqCategory" int4 NOT NULL,
  "Status" int2 NOT NULL,
  "ActiveFlag" bool NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL,
  "SeqAllCategory" int4 NOT NULL
);

CREATE TABLE "ArticleT" (
  "ArticleID" serial PRIMARY KEY,
  "ArticleCategoryID" int4 NOT NULL REFERENCES "ArticleCategoryT",
  "Title" text NOT NULL,
  "Text" text,
  "SeqArticleCategory" int4 NOT NULL,
  "Status" int2 NOT NULL,
  "ActiveFlag" bool NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL,
  "SubTitle" text,
  "SubText" text,
  "RegisterDate" timestamp NOT NULL
);

CREATE TABLE "MenuCategoryT" (
  "MenuCategoryID" serial PRIMARY KEY,
  "Name" text NOT NULL,
  "Description" text,
  "PositionSite" int2,
  "SeqMenuCategory" int4 NOT NULL,
  "Status" int2 NOT NULL,
  "ActiveFlag" bool NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL
);

CREATE TABLE "MenuItemT" (
  "MenuItemID" serial PRIMARY KEY,
  "MenuItemIDID" int4 REFERENCES "MenuItemT",
  "Name" text NOT NULL,
  "Description" text,
  "DepthLevel" int2 NOT NULL,
  "SeqMenu" int4 NOT NULL,
  "Status" int2 NOT NULL,
  "ActiveFlag" bool NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL
);

CREATE TABLE "MenuItemMenuCategoryTempT" (
  "MenuItemID" int4 NOT NULL REFERENCES "MenuItemT",
  "MenuCategoryID" int4 NOT NULL REFERENCES "MenuCategoryT",
  "Seq" int4 NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL,
  PRIMARY KEY ("MenuItemID", "MenuCategoryID")
);

CREATE TABLE "MenuTypeDictionaryT" (
  "MenuTypeDictionaryID" serial PRIMARY KEY,
  "Name" text NOT NULL,
  "Description" text,
  "Seq" int4 NOT NULL,
  "ActiveFlag" bool NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL
);

CREATE TABLE "MenuTypeT" (
  "MenuTypeID" serial PRIMARY KEY,
  "MenuTypeDictionaryID" int4 NOT NULL REFERENCES "MenuTypeDictionaryT",
  "MenuItemID" int4 NOT NULL REFERENCES "MenuItemT",
  "ArticleID" int4 REFERENCES "ArticleT",
  "ArticleCategoryID" int4 REFERENCES "ArticleCategoryT",
  "Seq" int4 NOT NULL,
  "ModifiedDate" timestamp NOT NULL,
  "rowguid" uuid NOT NULL
);

CREATE VIEW "MenuTopView" AS
SELECT "MenuItemID", "Name", "Description" FROM "MenuItemT" WHERE "MenuItemIDID" IS NULL;

CREATE VIEW "MenuTopArticleV" AS
SELECT t."MenuItemID", a."ArticleID", a."Title", a."Text", a."Status", a."ActiveFlag", a."SubTitle", a."SubText"
FROM "MenuTypeT" t
JOIN "MenuTopView" m ON m."MenuItemID" = t."MenuItemID"
JOIN "ArticleT" a ON a."ArticleID" = t."ArticleID";

CREATE VIEW "ArtilcesGridV" AS
SELECT a."ArticleID", a."ArticleCategoryID", a."Title", a."SubTitle", a."Text", a."SubText", a."SeqArticleCategory",
       a."Status", a."ActiveFlag", a."ModifiedDate", c."Name" AS "NameCategory", c."SeqCategory", a."RegisterDate"
FROM "ArticleT" a JOIN "ArticleCategoryT" c ON c."ArticleCategoryID" = a."ArticleCategoryID";

CREATE VIEW "ArtcileCategoriesGridV" AS
SELECT p."Name" AS "ParentName", c."ArticleCategoryID", c."ArticleCategoryIDID", c."Name", c."DepthLevel",
       c."SeqCategory", c."Status", c."ActiveFlag", c."ModifiedDate", c."SeqAllCategory"
FROM "ArticleCategoryT" c LEFT JOIN "ArticleCategoryT" p ON p."ArticleCategoryID" = c."ArticleCategoryIDID";

CREATE VIEW "ArticleCategoriesDDLSearchV" AS
SELECT "ArticleCategoryID", "ArticleCategoryIDID", "Name", "SeqAllCategory", "ActiveFlag", "DepthLevel" FROM "ArticleCategoryT";

CREATE VIEW "ArticleCategoriesDDLFormV" AS
SELECT "ArticleCategoryID", "Name", "SeqAllCategory", "ActiveFlag", "DepthLevel" FROM "ArticleCategoryT";
