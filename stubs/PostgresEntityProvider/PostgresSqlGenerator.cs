// Stand-in EF6 provider for PostgreSQL: turns the command trees EF6 hands it into PostgreSQL SQL.
// Each relational node becomes one SELECT over its input as a subquery; rows nested in rows are
// flattened to uniquely named columns, and an ordering is carried up to the outermost SELECT.
// Constants are sent as parameters. Only the tree shapes that this library produces are handled.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using Npgsql;

namespace PostgresEntityProvider
{
    internal class PostgresSqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " },
            { DbExpressionKind.NotEquals, " <> " },
            { DbExpressionKind.LessThan, " < " },
            { DbExpressionKind.LessThanOrEquals, " <= " },
            { DbExpressionKind.GreaterThan, " > " },
            { DbExpressionKind.GreaterThanOrEquals, " >= " },
            { DbExpressionKind.And, " AND " },
            { DbExpressionKind.Or, " OR " },
        };

        // A FROM item in scope: its alias and, for each property path of its rows, its column.
        private class Source
        {
            public string Alias;
            public Dictionary<string, string> Columns = new Dictionary<string, string>();
        }

        // One SELECT. Order names output columns, for the SELECT around it; OrderBy is its own ORDER BY.
        private class Select : Source
        {
            public List<KeyValuePair<string, string>> List = new List<KeyValuePair<string, string>>();
            public List<KeyValuePair<string, bool>> Order = new List<KeyValuePair<string, bool>>();
            public List<string> OrderBy = new List<string>();
            public string From, Where, Limit;
        }

        private readonly NpgsqlCommand _command;
        private readonly Dictionary<string, Source> _scope = new Dictionary<string, Source>();
        private int _aliases;

        public PostgresSqlGenerator(NpgsqlCommand command)
        {
            _command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            foreach (var parameter in tree.Parameters)
            {
                _command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.Key });
            }
            switch (tree)
            {
                case DbQueryCommandTree query:
                    return Render(Relation(query.Query));
                case DbInsertCommandTree insert:
                    return "INSERT INTO " + Target(insert.Target)
                        + " (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))) + ")"
                        + " VALUES (" + string.Join(", ", insert.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Value))) + ")"
                        + Returning(insert.Returning);
                case DbUpdateCommandTree update:
                    return "UPDATE " + Target(update.Target)
                        + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + Scalar(c.Value)))
                        + " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
                case DbDeleteCommandTree delete:
                    return "DELETE FROM " + Target(delete.Target) + " WHERE " + Scalar(delete.Predicate);
            }
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }

        private string Target(DbExpressionBinding target)
        {
            var table = Table(((DbScanExpression)target.Expression).Target);
            _scope[target.VariableName] = table;
            return table.From + " AS " + table.Alias;
        }

        private string Returning(DbExpression returning)
        {
            if (returning == null)
            {
                return "";
            }
            var row = (DbNewInstanceExpression)returning;
            var names = ((RowType)row.ResultType.EdmType).Properties;
            return " RETURNING " + string.Join(", ", row.Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(names[i].Name)));
        }

        private Select Table(EntitySetBase set)
        {
            var table = new Select { Alias = NewAlias(), From = Quote(set.Schema) + "." + Quote(set.Table ?? set.Name) };
            foreach (var property in set.ElementType.Members.OfType<EdmProperty>())
            {
                table.Columns[property.Name] = property.Name;
                table.List.Add(new KeyValuePair<string, string>(table.Alias + "." + Quote(property.Name), property.Name));
            }
            return table;
        }

        private Select Relation(DbExpression expression)
        {
            switch (expression)
            {
                case DbScanExpression scan:
                    var table = Table(scan.Target);
                    table.From += " AS " + table.Alias;
                    return table;
                case DbFilterExpression filter:
                    var filtered = Over(filter.Input.Expression, filter.Input.VariableName, true);
                    filtered.Where = Scalar(filter.Predicate);
                    return filtered;
                case DbSortExpression sort:
                    var sorted = Over(sort.Input.Expression, sort.Input.VariableName, true);
                    sorted.OrderBy = sort.SortOrder.Select(k => Scalar(k.Expression) + (k.Ascending ? "" : " DESC")).ToList();
                    sorted.Order = sort.SortOrder.Select(k => new KeyValuePair<string, bool>(Column(k.Expression, out _), !k.Ascending)).ToList();
                    return sorted;
                case DbLimitExpression limit:
                    var limited = Over(limit.Argument, null, true);
                    limited.Limit = Scalar(limit.Limit);
                    return limited;
                case DbProjectExpression project:
                    var projected = Over(project.Input.Expression, project.Input.VariableName, false);
                    Flatten(projected, "", project.Projection);
                    return projected;
            }
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }

        // A SELECT over the input as a subquery, ordered as the input is; passThrough keeps the input's
        // columns and its order for the SELECT around this one, else the caller adds the columns.
        private Select Over(DbExpression input, string variable, bool passThrough)
        {
            var inner = Relation(input);
            var select = new Select { Alias = NewAlias() };
            select.From = "(" + Render(inner) + ") AS " + select.Alias;
            select.OrderBy = inner.Order.Select(o => select.Alias + "." + Quote(o.Key) + (o.Value ? " DESC" : "")).ToList();
            if (variable != null)
            {
                _scope[variable] = new Source { Alias = select.Alias, Columns = inner.Columns };
            }
            if (passThrough)
            {
                select.List = inner.List.Select(c => new KeyValuePair<string, string>(select.Alias + "." + Quote(c.Value), c.Value)).ToList();
                select.Columns = inner.Columns;
                select.Order = inner.Order;
            }
            return select;
        }

        // Adds the projection's leaves as columns C1, C2, ..., each found under its property path.
        private void Flatten(Select select, string path, DbExpression expression)
        {
            var row = expression as DbNewInstanceExpression;
            if (row != null && row.ResultType.EdmType is RowType)
            {
                var properties = ((RowType)row.ResultType.EdmType).Properties;
                for (var i = 0; i < row.Arguments.Count; i++)
                {
                    Flatten(select, Append(path, properties[i].Name), row.Arguments[i]);
                }
            }
            else
            {
                var name = "C" + (select.List.Count + 1);
                select.List.Add(new KeyValuePair<string, string>(Scalar(expression), name));
                select.Columns[path] = name;
            }
        }

        private string Scalar(DbExpression expression)
        {
            switch (expression)
            {
                case DbPropertyExpression property:
                    Source source;
                    var column = Column(property, out source);
                    return source.Alias + "." + Quote(column);
                case DbParameterReferenceExpression parameter:
                    return "@" + parameter.ParameterName;
                case DbConstantExpression constant:
                    var name = "c" + _command.Parameters.Count;
                    _command.Parameters.Add(new NpgsqlParameter(name, constant.Value));
                    return "@" + name;
                case DbNullExpression _:
                    return "NULL";
                case DbBinaryExpression binary when Operators.ContainsKey(binary.ExpressionKind):
                    return "(" + Scalar(binary.Left) + Operators[binary.ExpressionKind] + Scalar(binary.Right) + ")";
                case DbNotExpression not:
                    return "(NOT " + Scalar(not.Argument) + ")";
                case DbIsNullExpression isNull:
                    return "(" + Scalar(isNull.Argument) + " IS NULL)";
            }
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }

        // The column that a property path such as Var.Property names, and the FROM item it is in.
        private string Column(DbExpression expression, out Source source)
        {
            var path = Path(expression, out source);
            return source.Columns[path];
        }

        private string Path(DbExpression expression, out Source source)
        {
            switch (expression)
            {
                case DbVariableReferenceExpression variable:
                    source = _scope[variable.VariableName];
                    return "";
                case DbPropertyExpression property:
                    return Append(Path(property.Instance, out source), property.Property.Name);
            }
            throw new NotSupportedException(expression.ExpressionKind.ToString());
        }

        private static string Render(Select select)
        {
            return "SELECT " + string.Join(", ", select.List.Select(c => c.Key + " AS " + Quote(c.Value)))
                + " FROM " + select.From
                + (select.Where == null ? "" : " WHERE " + select.Where)
                + (select.OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", select.OrderBy))
                + (select.Limit == null ? "" : " LIMIT " + select.Limit);
        }

        private string NewAlias()
        {
            return "A" + ++_aliases;
        }

        private static string Append(string path, string name)
        {
            return path == "" ? name : path + "." + name;
        }

        private static string Quote(string name)
        {
            // Wraps the name in double quotes but does not double a double quote inside it, which
            // PostgreSQL requires for such a quoted identifier. The names passed here are schema,
            // table and property names from the model, plus column aliases such as C1.
            return "\"" + name + "\"";
        }
    }
}
