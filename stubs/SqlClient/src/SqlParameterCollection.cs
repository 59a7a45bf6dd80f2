// Stand-in for System.Data.SqlClient.SqlParameterCollection: a SqlCommand's parameters, found by name
// without case and without the leading '@'.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlClient
{
	public sealed class SqlParameterCollection : DbParameterCollection
	{
		readonly List<SqlParameter> items = new List<SqlParameter>();

		internal SqlParameterCollection() { }

		internal static string Bare(string name) => (name ?? "").Trim().TrimStart('@');

		/// <summary>
		/// SqlClient throws when a parameter already belongs to another SqlParameterCollection;
		/// this stub adds the same parameter to any number of collections.
		/// </summary>
		public SqlParameter Add(SqlParameter value) { items.Add(value ?? throw new ArgumentNullException(nameof(value))); return value; }
		public override int Add(object value) { Add((SqlParameter)value); return items.Count - 1; }
		public void AddRange(SqlParameter[] values) { foreach (var p in values) Add(p); }
		public override void AddRange(Array values) { foreach (SqlParameter p in values) Add(p); }

		public override int Count => items.Count;
		public override object SyncRoot => ((ICollection)items).SyncRoot;
		public override void Clear() => items.Clear();
		public override bool Contains(object value) => items.Contains(value as SqlParameter);
		public override bool Contains(string value) => IndexOf(value) >= 0;
		public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
		public override IEnumerator GetEnumerator() => items.GetEnumerator();
		public override int IndexOf(object value) => items.IndexOf(value as SqlParameter);
		public override int IndexOf(string parameterName) =>
			items.FindIndex(p => string.Equals(Bare(p.ParameterName), Bare(parameterName), StringComparison.OrdinalIgnoreCase));
		public override void Insert(int index, object value) => items.Insert(index, (SqlParameter)value);
		public override void Remove(object value) => items.Remove((SqlParameter)value);
		public override void RemoveAt(int index) => items.RemoveAt(index);
		public override void RemoveAt(string parameterName) => items.RemoveAt(Found(parameterName));

		protected override DbParameter GetParameter(int index) => items[index];
		protected override DbParameter GetParameter(string parameterName) => items[Found(parameterName)];
		protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlParameter)value;
		protected override void SetParameter(string parameterName, DbParameter value) => items[Found(parameterName)] = (SqlParameter)value;

		int Found(string parameterName) => IndexOf(parameterName) is var i and >= 0 ? i
			: throw new IndexOutOfRangeException($"An SqlParameter with ParameterName '{parameterName}' is not contained by this SqlParameterCollection.");
	}
}
