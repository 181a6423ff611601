// Stand-in for SQL Server's batch language (T-SQL) in front of SQLite: the data access stand-in
// (RowDataGateway.cs) runs each batch that the parts send through this class. It runs the batch
// statement by statement: DECLARE and SET @variable (kept here and passed to SQLite as parameters),
// IF condition BEGIN ... END, BEGIN TRAN / COMMIT TRAN, and rewrites in each statement what SQLite
// spells otherwise: TOP n (LIMIT n), table hints WITH (...) (dropped: SQLite locks the whole file),
// GETDATE() / GETUTCDATE(), [alias] = expression select items and INFORMATION_SCHEMA.TABLES. As
// SQL Server, it gives the rows of each SELECT, the rows that INSERT/UPDATE/DELETE touched (-1 when
// none ran), and date values as DateTime.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace kCura.Data.RowDataGateway
{
	internal class TSqlBatch
	{
		private static readonly Regex Tokens = new Regex(@"--[^\n]*|\s+|'(?:[^']|'')*'|\[[^\]]*\]|\d+(?:\.\d+)?|[@#$\w]+|[<>!]=|<>|.");
		private static readonly string[] Statements = { "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DECLARE", "IF", "BEGIN", "END", "COMMIT", ";" };
		private static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF" };

		private readonly SqliteConnection _connection;
		private readonly SqliteTransaction _transaction;
		private readonly List<string> _tokens;
		private readonly Dictionary<string, object> _variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private int _position;
		private bool _ownTransaction;

		private TSqlBatch(SqliteConnection connection, SqliteTransaction transaction, string sql, IEnumerable<SqlParameter> parameters)
		{
			_connection = connection;
			_transaction = transaction;
			_tokens = Tokens.Matches(sql).Cast<Match>().Select(m => m.Value).Where(t => !string.IsNullOrWhiteSpace(t) && !t.StartsWith("--")).ToList();
			foreach (SqlParameter parameter in parameters ?? Enumerable.Empty<SqlParameter>())
			{
				_variables[parameter.ParameterName] = parameter.Value ?? DBNull.Value;
			}
		}

		/// <summary>The rows of each SELECT, in order.</summary>
		public DataSet Results { get; } = new DataSet();

		public int RowsAffected { get; private set; } = -1;

		/// <summary>Runs the batch on the connection, inside the caller's transaction if there is one.</summary>
		public static TSqlBatch Run(SqliteConnection connection, SqliteTransaction transaction, string sql, IEnumerable<SqlParameter> parameters)
		{
			TSqlBatch batch = new TSqlBatch(connection, transaction, sql, parameters);
			try
			{
				while (batch._position < batch._tokens.Count)
				{
					batch.Statement(true);
				}
			}
			finally
			{
				if (batch._ownTransaction)
				{
					batch.Execute("ROLLBACK");
				}
			}
			return batch;
		}

		private void Statement(bool run)
		{
			string word = Word(_position);
			int start = _position;
			if (word == "BEGIN" && Tran(start + 1) || word == "COMMIT")
			{
				_position += Tran(start + 1) ? 2 : 1;
				if (_position < _tokens.Count && !StartsStatement(_position))
				{
					_position++; // the transaction's name
				}
				// Within the caller's transaction, SQL Server only counts nested ones
				if (run && _transaction == null && (word == "BEGIN") != _ownTransaction)
				{
					Execute(word == "BEGIN" ? "BEGIN IMMEDIATE" : word);
					_ownTransaction = word == "BEGIN";
				}
			}
			else if (word == "BEGIN")
			{
				for (_position++; _position < _tokens.Count && Word(_position) != "END"; )
				{
					Statement(run);
				}
				_position++;
			}
			else if (word == "IF")
			{
				_position = End(start + 1);
				string condition = Translate(start + 1, _position);
				Statement(run && Convert.ToInt64(Scalar("SELECT CASE WHEN " + condition + " THEN 1 ELSE 0 END")) == 1);
			}
			else
			{
				_position = End(start);
				if (run && word != ";")
				{
					Simple(word, start, _position);
				}
			}
		}

		private void Simple(string word, int start, int end)
		{
			if (word == "DECLARE" || word == "SET")
			{
				// DECLARE @name type [= value], SET @name = value
				int equals = _tokens.IndexOf("=", start);
				bool valued = equals > 0 && equals < end;
				_variables[_tokens[start + 1]] = valued ? Scalar("SELECT " + Translate(equals + 1, end)) ?? DBNull.Value : DBNull.Value;
			}
			else if (word == "SELECT")
			{
				Results.Tables.Add(Query(Translate(start, end)));
			}
			else
			{
				int rows = Execute(Translate(start, end));
				if (word == "INSERT" || word == "UPDATE" || word == "DELETE")
				{
					RowsAffected = Math.Max(RowsAffected, 0) + rows;
				}
			}
		}

		private string Word(int index)
		{
			return index < _tokens.Count ? _tokens[index].ToUpperInvariant() : string.Empty;
		}

		private bool Tran(int index)
		{
			return Word(index) == "TRAN" || Word(index) == "TRANSACTION";
		}

		private string Bare(int index)
		{
			return Word(index).Trim('[', ']');
		}

		private bool StartsStatement(int index)
		{
			return Statements.Contains(Word(index)) || Word(index) == "SET" && Word(index + 1).StartsWith("@");
		}

		/// <summary>Where the statement that starts at start ends: at the next one outside parentheses.</summary>
		private int End(int start)
		{
			int depth = 0;
			int index = start;
			do
			{
				depth += _tokens[index] == "(" ? 1 : _tokens[index] == ")" ? -1 : 0;
				index++;
			} while (index < _tokens.Count && (depth > 0 || !StartsStatement(index)));
			return index;
		}

		private string Translate(int start, int end)
		{
			return Level(ref start, end);
		}

		/// <summary>Translates the tokens from index up to the end of their parenthesis level.</summary>
		private string Level(ref int index, int end)
		{
			List<string> parts = new List<string>();
			string limit = null;
			string alias = null;
			bool selectList = false;
			while (index < end && _tokens[index] != ")")
			{
				string word = Bare(index);
				if (_tokens[index] == "(")
				{
					index++;
					parts.Add("(" + Level(ref index, end) + ")");
					index++;
				}
				else if (word == "WITH" && Word(index + 1) == "(")
				{
					index += 2;
					Level(ref index, end);
					index++;
				}
				else if (word == "SELECT" || _tokens[index] == "," && selectList)
				{
					EndItem(parts, ref alias);
					parts.Add(_tokens[index++]);
					if (word == "SELECT" && Bare(index) == "TOP")
					{
						limit = _tokens[index + 1];
						index += 2;
					}
					selectList = true;
					if (Word(index + 1) == "=" && !Word(index).StartsWith("@"))
					{
						alias = _tokens[index];
						index += 2;
					}
				}
				else if (word == "FROM" && selectList)
				{
					EndItem(parts, ref alias);
					selectList = false;
					parts.Add(_tokens[index++]);
				}
				else if ((word == "GETDATE" || word == "GETUTCDATE") && Word(index + 1) == "(")
				{
					parts.Add(word == "GETDATE" ? "datetime('now', 'localtime')" : "datetime('now')");
					index += 3;
				}
				else if (word == "INFORMATION_SCHEMA" && Word(index + 1) == "." && Bare(index + 2) == "TABLES")
				{
					parts.Add("(SELECT [name] AS [TABLE_NAME] FROM [sqlite_master] WHERE [type] = 'table')");
					index += 3;
				}
				else
				{
					parts.Add(_tokens[index++]);
				}
			}
			EndItem(parts, ref alias);
			if (limit != null)
			{
				parts.Add("LIMIT " + limit);
			}
			return string.Join(" ", parts);
		}

		private static void EndItem(List<string> parts, ref string alias)
		{
			if (alias != null)
			{
				parts.Add("AS " + alias);
				alias = null;
			}
		}

		private SqliteCommand Command(string sql)
		{
			SqliteCommand command = _connection.CreateCommand();
			command.Transaction = _transaction;
			command.CommandText = sql;
			foreach (KeyValuePair<string, object> variable in _variables)
			{
				command.Parameters.Add(new SqliteParameter(variable.Key, variable.Value));
			}
			return command;
		}

		private int Execute(string sql)
		{
			using (SqliteCommand command = Command(sql))
			{
				return command.ExecuteNonQuery();
			}
		}

		private object Scalar(string sql)
		{
			using (SqliteCommand command = Command(sql))
			{
				return command.ExecuteScalar();
			}
		}

		/// <summary>The rows of a SELECT; text columns that hold only dates (as SQLite writes them) come back as DateTime.</summary>
		private DataTable Query(string sql)
		{
			DataTable table = new DataTable();
			using (SqliteCommand command = Command(sql))
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				List<object[]> rows = new List<object[]>();
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					rows.Add(values);
				}
				for (int i = 0; i < reader.FieldCount; i++)
				{
					bool dates = rows.Any(row => row[i] is string) && rows.All(row => row[i] is DBNull || row[i] is string
						&& DateTime.TryParseExact((string)row[i], DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out _));
					foreach (object[] row in rows.Where(row => dates && row[i] is string))
					{
						row[i] = DateTime.ParseExact((string)row[i], DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
					}
					table.Columns.Add(reader.GetName(i), dates ? typeof(DateTime) : reader.GetFieldType(i));
				}
				rows.ForEach(row => table.Rows.Add(row));
			}
			return table;
		}
	}
}
