// Stand-in for an Entity Framework 6 provider for SQLite (none that runs here is served):
// hands EF's command trees, as SQL, to Mono's own Mono.Data.Sqlite.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using Mono.Data.Sqlite;

namespace SqliteEF6
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new SqliteCommand();
            foreach (var parameter in commandTree.Parameters)
            {
                // Parameters get only a name; the EF type in parameter.Value is not turned into a
                // DbType or size as a full provider does.
                command.Parameters.Add(new SqliteParameter(parameter.Key));//The SQL names it @key
            }
            command.CommandText = new SqliteSqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "3";
        }
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteProviderManifest();
        }
    }
}
