// Stand-in of LINQ to SQL on SQL Server Compact: the database is a SQLite file in isostore/ beside the program,
// queries run as LINQ to objects over a table's rows, read in key order as through the key's index.
using System.Collections;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace System.Data.Linq
{
    public class DataContext
    {
        private readonly string file;
        private readonly List<ITable> tables = new List<ITable>();

        public DataContext(string fileOrConnection)
        {
            file = Path.Combine(AppContext.BaseDirectory, "isostore", fileOrConnection.Split(':')[1].TrimStart('/'));
            foreach (var field in GetType().GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Table<>)))
            {
                var table = (ITable)Activator.CreateInstance(field.FieldType, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { this }, null);
                tables.Add(table);
                field.SetValue(this, table);
            }
        }

        public bool DatabaseExists()
        {
            return File.Exists(file);
        }

        public void CreateDatabase()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            foreach (var table in tables)
            {
                Run(table.Create);
            }
        }

        public void SubmitChanges()
        {
            // Each table commits in its own transaction, where LINQ to SQL submits all pending
            // changes in one transaction.
            foreach (var table in tables)
            {
                Run(table.Submit);
            }
        }

        internal T Run<T>(Func<SqliteCommand, T> work)
        {
            using (var connection = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var command = connection.CreateCommand();
                    var result = work(command);
                    transaction.Commit();
                    return result;
                }
            }
        }
    }

    internal interface ITable
    {
        int Create(SqliteCommand command);
        int Submit(SqliteCommand command);
    }

    public sealed class Table<TEntity> : ITable, IEnumerable<TEntity> where TEntity : new()
    {
        private static readonly PropertyInfo[] Columns = typeof(TEntity).GetProperties().Where(p => p.IsDefined(typeof(ColumnAttribute))).ToArray();
        private readonly DataContext context;
        private readonly List<TEntity> pending = new List<TEntity>();

        internal Table(DataContext context)
        {
            this.context = context;
        }

        public void InsertOnSubmit(TEntity entity)
        {
            // A null entity is accepted here and fails only at submit, where LINQ to SQL throws at
            // once.
            pending.Add(entity);
        }

        int ITable.Create(SqliteCommand command)
        {
            command.CommandText = "CREATE TABLE " + typeof(TEntity).Name + " (" + string.Join(", ", Columns.Select(c =>
                c.Name + (c.GetCustomAttribute<ColumnAttribute>().IsPrimaryKey ? " PRIMARY KEY" : ""))) + ")";
            return command.ExecuteNonQuery();
        }

        // Inserts the pending rows in one transaction: a repeated primary key throws and none is kept.
        int ITable.Submit(SqliteCommand command)
        {
            command.CommandText = "INSERT INTO " + typeof(TEntity).Name + " VALUES (" + string.Join(", ", Columns.Select(c => "@" + c.Name)) + ")";
            foreach (var entity in pending)
            {
                command.Parameters.Clear();
                foreach (var column in Columns)
                {
                    command.Parameters.AddWithValue("@" + column.Name, column.GetValue(entity) ?? DBNull.Value);
                }
                command.ExecuteNonQuery();
            }
            pending.Clear();
            return 0;
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return context.Run(command =>
            {
                // Needs exactly one key column, or Single throws; LINQ to SQL can also read tables
                // with no key or with a composite key.
                command.CommandText = "SELECT " + string.Join(", ", Columns.Select(c => c.Name)) + " FROM " + typeof(TEntity).Name + " ORDER BY " + Columns.Single(c => c.GetCustomAttribute<ColumnAttribute>().IsPrimaryKey).Name;
                var rows = new List<TEntity>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new TEntity();
                        for (var i = 0; i < Columns.Length; i++)
                        {
                            Columns[i].SetValue(row, reader.IsDBNull(i) ? null : Convert.ChangeType(reader.GetValue(i), Columns[i].PropertyType));
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            }).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }
    }
}
