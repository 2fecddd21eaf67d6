// Stand-in EF6 provider for PostgreSQL (no EF6 provider for it is served here): hands the SQL that
// PostgresSqlGenerator writes to the real PostgreSQL server through Npgsql.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using Npgsql;

namespace PostgresEntityProvider
{
    public class PostgresProviderServices : DbProviderServices
    {
        public static readonly PostgresProviderServices Instance = new PostgresProviderServices();

        public PostgresProviderServices()
        {
            DbProviderFactories.RegisterFactory("Npgsql", NpgsqlFactory.Instance);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return PostgresProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new PostgresProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new NpgsqlCommand();
            command.CommandText = new PostgresSqlGenerator(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }
    }
}
