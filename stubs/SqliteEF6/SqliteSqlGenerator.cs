// Stand-in for an EF6 SQLite provider's SQL generation: just the command trees this site's queries
// and saves produce. Every relational node becomes a sub-select; values go in as parameters.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;

namespace SqliteEF6
{
    public class SqliteSqlGenerator
    {
        private readonly DbCommand command;

        public SqliteSqlGenerator(DbCommand command)
        {
            this.command = command;
        }
        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            var insert = tree as DbInsertCommandTree;
            var update = tree as DbUpdateCommandTree;
            var delete = tree as DbDeleteCommandTree;
            if (query != null)
            {
                return Select(query.Query);
            }
            if (insert != null)
            {
                var sets = insert.SetClauses.Cast<DbSetClause>();
                var sql = "INSERT INTO " + Source(insert.Target.Expression) + " (" + string.Join(", ", sets.Select(s => Column(s.Property)))
                    + ") VALUES (" + string.Join(", ", sets.Select(s => Sql(s.Value))) + ")";
                return insert.Returning == null ? sql : sql + "; SELECT " + Columns(insert.Returning) + " FROM " + From(insert.Target)
                    + " WHERE changes() > 0 AND rowid = last_insert_rowid()";
            }
            if (update != null)
            {
                return "UPDATE " + From(update.Target) + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>()
                    .Select(s => Column(s.Property) + " = " + Sql(s.Value))) + " WHERE " + Sql(update.Predicate);
            }
            if (delete != null)
            {
                return "DELETE FROM " + From(delete.Target) + " WHERE " + Sql(delete.Predicate);
            }
            // Command trees other than query, insert, update and delete, such as function calls,
            // throw here.
            throw new NotSupportedException(tree.CommandTreeKind.ToString());
        }
        private string Select(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "SELECT * FROM " + Source(e);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
                case DbExpressionKind.Project:
                    var project = (DbProjectExpression)e;
                    return "SELECT " + Columns(project.Projection) + " FROM " + From(project.Input);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return "SELECT * FROM (" + Select(limit.Argument) + ") LIMIT " + Sql(limit.Limit);
                case DbExpressionKind.NewInstance:
                    return "SELECT " + Sql(((DbNewInstanceExpression)e).Arguments.Single()) + " AS X";//A one-row collection
            }
            // Sort, Skip, Join, GroupBy, Distinct and other set nodes throw, so OrderBy or joins
            // in LINQ fail at run time, where a full generator renders them.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }
        private string Source(DbExpression e)
        {
            var scan = e as DbScanExpression;
            return scan != null ? Quote(scan.Target.Table ?? scan.Target.Name) : "(" + Select(e) + ")";
        }
        private string From(DbExpressionBinding binding)
        {
            return Source(binding.Expression) + " AS " + Quote(binding.VariableName);
        }
        private string Columns(DbExpression row)
        {
            var properties = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", ((DbNewInstanceExpression)row).Arguments.Select((a, i) => Sql(a) + " AS " + Quote(properties[i].Name)));
        }
        private string Column(DbExpression property)
        {
            return Quote(((DbPropertyExpression)property).Property.Name);
        }
        private string Sql(DbExpression e)
        {
            var binary = e as DbBinaryExpression;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    // Only properties read directly from a bound variable work; a property of a
                    // complex-typed property fails the cast.
                    return Quote(((DbVariableReferenceExpression)property.Instance).VariableName) + "." + Quote(property.Property.Name);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "p" + command.Parameters.Count;
                    parameter.Value = ((DbConstantExpression)e).Value;
                    command.Parameters.Add(parameter);
                    return "@" + parameter.ParameterName;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.Cast:
                    // Casts are dropped rather than written as CAST, so a value keeps its stored
                    // type.
                    return Sql(((DbCastExpression)e).Argument);
                case DbExpressionKind.Not:
                    return "(NOT " + Sql(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + Select(((DbIsEmptyExpression)e).Argument) + "))";
                case DbExpressionKind.Like:
                    var like = (DbLikeExpression)e;
                    return "(" + Sql(like.Argument) + " LIKE " + Sql(like.Pattern) + " ESCAPE " + Sql(like.Escape) + ")";
                case DbExpressionKind.Case:
                    var c = (DbCaseExpression)e;
                    return "(CASE" + string.Concat(c.When.Select((w, i) => " WHEN " + Sql(w) + " THEN " + Sql(c.Then[i]))) + " ELSE " + Sql(c.Else) + " END)";
                case DbExpressionKind.And:
                    return "(" + Sql(binary.Left) + " AND " + Sql(binary.Right) + ")";
                case DbExpressionKind.Or:
                    return "(" + Sql(binary.Left) + " OR " + Sql(binary.Right) + ")";
                case DbExpressionKind.Equals:
                    return "(" + Sql(binary.Left) + " = " + Sql(binary.Right) + ")";
            }
            // Comparisons other than =, arithmetic and canonical function calls throw here, where
            // a full generator writes SQL for them.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }
        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }
    }
}
