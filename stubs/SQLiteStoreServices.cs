// Stand-in for the SQL Server provider: hands queries and commands to System.Data.SQLite.EF6
// and adds what it lacks here: database exists, create and delete, and the SQL functions it calls.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace FlexGridDemo.Stubs
{
    /// <summary>
    /// Every manifest token gets the single manifest built above, whereas the SQL Server provider
    /// picks a manifest by its server-version token.
    /// </summary>
    public class SQLiteStoreServices : DbProviderServices
    {
        public static readonly SQLiteStoreServices Instance = new SQLiteStoreServices();
        static readonly DbProviderServices Inner = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
        static readonly DbProviderManifest Manifest = NewManifest();

        static SQLiteStoreServices()
        {
            SQLiteFunction.RegisterFunction(typeof(CharIndex));
        }

        // The manifest's constructor calls a method that System.Data.SQLite 2 no longer has.
        static DbProviderManifest NewManifest()
        {
            const BindingFlags all = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = typeof(SQLiteProviderFactory).Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
            object manifest = FormatterServices.GetUninitializedObject(type);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(all, null, new[] { typeof(XmlReader) }, null)
                .Invoke(manifest, new[] { type.GetMethod("GetProviderManifest", all).Invoke(null, null) });
            type.GetMethod("SetFromOptions", all).Invoke(manifest, new object[] { null });
            return (DbProviderManifest)manifest;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Manifest;
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return Inner.GetProviderManifestToken(connection);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree)
        {
            DbCommand command = Inner.CreateCommandDefinition(manifest, tree).CreateCommand();
            command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
            return CreateCommandDefinition(command);
        }

        static string FileOf(DbConnection connection)
        {
            connection.Open();
            string file = ((SQLiteConnection)connection).FileName;
            connection.Close();
            return file;
        }

        /// <summary>
        /// Existence here means only that the database file is non-empty, whereas the SQL Server
        /// provider asks the server for the database.
        /// </summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? timeout, StoreItemCollection items)
        {
            return new FileInfo(FileOf(connection)).Length > 0;
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? timeout, StoreItemCollection items)
        {
            File.Delete(FileOf(connection));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? timeout, StoreItemCollection items)
        {
            connection.Open();
            new SQLiteCommand(DbCreateDatabaseScript(null, items), (SQLiteConnection)connection).ExecuteNonQuery();
            connection.Close();
        }

        /// <summary>
        /// Ignores the token and emits only a CREATE TABLE per entity set, whereas the SQL Server
        /// script also adds foreign key constraints.
        /// </summary>
        protected override string DbCreateDatabaseScript(string manifestToken, StoreItemCollection items)
        {
            return string.Concat(items.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()).Select(set =>
            {
                var keys = set.ElementType.KeyProperties;
                bool identity = keys.Count == 1 && keys[0].StoreGeneratedPattern == StoreGeneratedPattern.Identity;
                var columns = set.ElementType.Properties.Select(p => "[" + p.Name + "] " +
                    (identity && p == keys[0] ? "INTEGER PRIMARY KEY AUTOINCREMENT" : p.TypeName + (p.Nullable ? "" : " NOT NULL")));
                if (!identity)
                    columns = columns.Concat(new[] { "PRIMARY KEY ([" + string.Join("], [", keys.Select(k => k.Name)) + "])" });
                return "CREATE TABLE [" + (set.Table ?? set.Name) + "] (" + string.Join(", ", columns) + ");";
            }));
        }

        [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
        class CharIndex : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                // Compares ordinally, so case-sensitively, and takes no optional third start
                // argument as SQL Server's CHARINDEX does.
                return args[1].ToString().IndexOf(args[0].ToString(), StringComparison.Ordinal) + 1;
            }
        }
    }
}
