/*
 * Maps saved scores to a LINQ to SQL database: the context exposes one table whose rows each hold
 * a string key id, a player name, a score and a game mode, all stored as strings.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace _2012
{
    public class MathDataContext : DataContext
    {
        public Table<scoreTable> ScoreTables;

        public MathDataContext(string connectionString) : base(connectionString)
        {
        }
    }

    [Table]
    public class scoreTable
    {
        [Column(IsPrimaryKey = true)]
        public string id { get; set; }

        [Column]
        public string playerName { get; set; }

        [Column]
        public string score { get; set; }

        [Column]
        public string gamemode { get; set; }
    }
}
