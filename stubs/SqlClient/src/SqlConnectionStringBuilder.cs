// Stand-in for System.Data.SqlClient.SqlConnectionStringBuilder (SQL Server connection string keys),
// and the mapping of such a string onto a MariaDB (MySqlConnector) connection string.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.SqlClient
{
	public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
	{
		/// <summary>The MariaDB socket that Integrated Security logs in over (see start-mariadb.sh).</summary>
		internal const string SocketPath = "/run/mysqld/mysqld.sock";

		// The first key of each row is the one written; the others are read as the same setting.
		static readonly string[][] Synonyms =
		{
			new[] { "Data Source", "Server", "Address", "Addr", "Network Address" },
			new[] { "Initial Catalog", "Database" },
			new[] { "User ID", "UID", "User" },
			new[] { "Password", "PWD" },
			new[] { "Integrated Security", "Trusted_Connection" },
			new[] { "Application Name", "App" },
			new[] { "Connect Timeout", "Connection Timeout", "Timeout" },
			new[] { "Current Language", "Language" },
			new[] { "MultipleActiveResultSets" },
			new[] { "Pooling" },
		};

		public SqlConnectionStringBuilder() { }
		public SqlConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }

		public string DataSource { get => Get("Data Source"); set => Set("Data Source", value); }
		public string InitialCatalog { get => Get("Initial Catalog"); set => Set("Initial Catalog", value); }
		public string UserID { get => Get("User ID"); set => Set("User ID", value); }
		public string Password { get => Get("Password"); set => Set("Password", value); }
		public bool IntegratedSecurity { get => IsTrue(Get("Integrated Security")); set => Set("Integrated Security", value.ToString()); }
		public string ApplicationName { get => Get("Application Name"); set => Set("Application Name", value); }
		public string CurrentLanguage { get => Get("Current Language"); set => Set("Current Language", value); }
		public bool MultipleActiveResultSets { get => IsTrue(Get("MultipleActiveResultSets")); set => Set("MultipleActiveResultSets", value.ToString()); }
		public bool Pooling { get => Get("Pooling") is not { } v || IsTrue(v); set => Set("Pooling", value.ToString()); }

		static string[] Row(string key) => Array.Find(Synonyms, r => Array.Exists(r, k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase)));

		string Get(string key)
		{
			foreach (var k in Row(key))
				if (TryGetValue(k, out var v) && v != null)
					return v.ToString();
			return key == "Pooling" || key == "Connect Timeout" ? null : "";
		}

		void Set(string key, string value)
		{
			foreach (var k in Row(key))
				Remove(k);
			this[key] = value;
		}

		static bool IsTrue(string v) => v != null && (v.Equals("true", StringComparison.OrdinalIgnoreCase) ||
			v.Equals("yes", StringComparison.OrdinalIgnoreCase) || v.Equals("sspi", StringComparison.OrdinalIgnoreCase));

		/// <summary>
		/// The MariaDB form of a SQL Server connection string: Data Source "host[\instance][,port]"
		/// ("." and "(local)" are this machine), Initial Catalog, User ID/Password; Integrated
		/// Security logs in as the OS user over the local unix socket. Other keys have no MariaDB
		/// meaning and are dropped.
		/// </summary>
		internal static string ToMariaDb(string connectionString)
		{
			var s = new SqlConnectionStringBuilder(connectionString);
			var m = new MySqlConnectionStringBuilder
			{
				Database = s.InitialCatalog,
				Pooling = s.Pooling,
				AllowUserVariables = true,
				IgnoreCommandTransaction = true,
				CharacterSet = "utf8mb4",
			};
			if (s.Get("Connect Timeout") is { } timeout)
				m.ConnectionTimeout = uint.Parse(timeout);
			if (s.ApplicationName != "")
				m.ApplicationName = s.ApplicationName;
			if (s.IntegratedSecurity)
			{
				m.ConnectionProtocol = MySqlConnectionProtocol.UnixSocket;
				m.Server = SocketPath;
				m.UserID = Environment.UserName;
			}
			else
			{
				var host = s.DataSource.Trim();
				var colon = host.IndexOf(':');
				if (colon > 0 && colon < 4) // tcp:, np:, lpc:
					host = host.Substring(colon + 1);
				var comma = host.IndexOf(',');
				if (comma >= 0)
				{
					m.Port = uint.Parse(host.Substring(comma + 1).Trim());
					host = host.Substring(0, comma);
				}
				if (host.IndexOf('\\') is var slash and >= 0)
					host = host.Substring(0, slash);
				m.Server = host is "" or "." or "(local)" or "(localdb)" ? "localhost" : host;
				m.UserID = s.UserID;
				m.Password = s.Password;
			}
			return m.ConnectionString;
		}
	}
}
