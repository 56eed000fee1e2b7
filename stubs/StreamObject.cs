// Stand-in for the maker's Dot.StreamObject data layer: entities, criteria and query rows over SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
using Ixlelin.Framework.Util;

namespace Dot.StreamObject
{
	public class EntityObject
	{
		public bool Verified { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public string Name = "";
		public string TableName = "";
		public string ColumnName = "";
	}

	public class Condition
	{
		private List<string> _Terms = new List<string>();
		private List<Condition> _Conditions = new List<Condition>();

		public static string Quote(string value)
		{
			return "'" + (value ?? "").Replace("'", "''") + "'";
		}

		// Lookup match: * and ? as % and _; data with no wildcard matches values that begin with it
		public static string Like(string data)
		{
			string strLike = data.Replace('*', '%').Replace('?', '_');
			return strLike == data ? data + "%" : strLike;
		}

		public void Equals(string column, string value) { _Terms.Add(column + " = " + Quote(value)); }
		public void GreaterThan(string column, string value) { _Terms.Add(column + " > " + Quote(value)); }
		public void LessThan(string column, string value) { _Terms.Add(column + " < " + Quote(value)); }

		public void Expression(string column, string data)
		{
			if (column != "" && data != "")
			{
				_Terms.Add(column + " LIKE " + Quote(Like(data)));
			}
		}

		public Condition NewCondition()
		{
			Condition objCondition = new Condition();
			_Conditions.Add(objCondition);
			return objCondition;
		}

		// Terms join with AND; the sub-conditions join with OR, and that group with AND
		public string Sql()
		{
			List<string> strTerms = new List<string>(_Terms);
			List<string> strSubs = _Conditions.Select(c => c.Sql()).Where(s => s != "").ToList();
			if (strSubs.Count > 0)
			{
				strTerms.Add("((" + string.Join(") OR (", strSubs) + "))");
			}
			return string.Join(" AND ", strTerms);
		}
	}

	public class CriteriaRetrieve
	{
		public Type EntityType;
		public int Top = 0;
		public Condition Where = new Condition();
		public List<string> Orders = new List<string>();

		public CriteriaRetrieve(Type objType) { EntityType = objType; }

		public void OrderBy(string column, bool asc) { Orders.Add(column + (asc ? " ASC" : " DESC")); }

		public Condition NewCondition() { return Where = new Condition(); }
	}

	public class StreamContext
	{
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		private List<SqliteCommand> _Commands = new List<SqliteCommand>();

		public StreamContext(string DbName)
		{
			_Connection = new SqliteConnection("Data Source=" + DbName);
			_Connection.Open();
		}

		public bool Writeable
		{
			get { return _Transaction != null; }
			set { if (value && _Transaction == null) _Transaction = _Connection.BeginTransaction(); }
		}

		public void Commit()
		{
			if (_Transaction != null) _Transaction.Commit();
			_Transaction = null;
		}

		public void RollBack()
		{
			if (_Transaction != null) _Transaction.Rollback();
			_Transaction = null;
		}

		public void Close()
		{
			RollBack();
			_Commands.ForEach(c => c.Dispose());
			_Connection.Close();
		}

		internal SqliteCommand Command(string sql, params object[] args)
		{
			SqliteCommand objCommand = _Connection.CreateCommand();
			objCommand.Transaction = _Transaction;
			objCommand.CommandText = sql;
			_Commands.Add(objCommand);
			for (int i = 0; i < args.Length; i++)
			{
				objCommand.Parameters.Add(new SqliteParameter("@p" + i, args[i]));
			}
			return objCommand;
		}

		internal List<VContexts> Select(string sql, params object[] args)
		{
			List<VContexts> objRows = new List<VContexts>();
			using (SqliteDataReader objReader = Command(sql, args).ExecuteReader())
			{
				while (objReader.Read())
				{
					VContexts objRow = new VContexts();
					for (int i = 0; i < objReader.FieldCount; i++)
					{
						objRow[objReader.GetName(i)] = Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture);
					}
					objRows.Add(objRow);
				}
			}
			return objRows;
		}

		internal static List<VContexts> Query(string DbName, string sql, params object[] args)
		{
			StreamContext Trans = new StreamContext(DbName);
			try { return Trans.Select(sql, args); }
			finally { Trans.Close(); }
		}

		internal string Value(string sql, params object[] args)
		{
			return Convert.ToString(Command(sql, args).ExecuteScalar(), CultureInfo.InvariantCulture);
		}

		// A table's key comes from the database itself
		internal List<string> Keys(string table)
		{
			return Select("SELECT name FROM pragma_table_info(@p0) WHERE pk > 0 ORDER BY pk", table).Select(r => r["name"]).ToList();
		}

		// Columns of the entity's table (the TableName of its first mapping) by name
		private static string Table(Type objType, Dictionary<string, PropertyInfo> objColumns)
		{
			string strTable = "";
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				foreach (AttributeMapping objMapping in objProperty.GetCustomAttributes(typeof(AttributeMapping), true))
				{
					if (strTable == "") strTable = objMapping.TableName;
					if (objMapping.TableName == strTable) objColumns[objMapping.ColumnName] = objProperty;
				}
			}
			return strTable;
		}

		private static void Fill(EntityObject objEntity, Dictionary<string, PropertyInfo> objColumns, SqliteDataReader objReader)
		{
			for (int i = 0; i < objReader.FieldCount; i++)
			{
				PropertyInfo objProperty;
				if (objColumns.TryGetValue(objReader.GetName(i), out objProperty) && !objReader.IsDBNull(i))
				{
					objProperty.SetValue(objEntity, Convert.ChangeType(objReader.GetValue(i), objProperty.PropertyType, CultureInfo.InvariantCulture), null);
				}
			}
			objEntity.Verified = true;
		}

		// WHERE on the key columns, each bound to the parameter of its index in names
		private string KeyWhere(string table, List<string> names)
		{
			return string.Join(" AND ", Keys(table).Select(k => k + " = @p" + names.IndexOf(k)));
		}

		private object[] Values(EntityObject objEntity, Dictionary<string, PropertyInfo> objColumns, List<string> names)
		{
			return names.Select(n => objColumns[n].GetValue(objEntity, null)).ToArray();
		}

		public void RetrieveEntity(EntityObject objEntity)
		{
			Dictionary<string, PropertyInfo> objColumns = new Dictionary<string, PropertyInfo>();
			string strTable = Table(objEntity.GetType(), objColumns);
			List<string> strKeys = Keys(strTable);
			using (SqliteDataReader objReader = Command("SELECT * FROM " + strTable + " WHERE " + KeyWhere(strTable, strKeys), Values(objEntity, objColumns, strKeys)).ExecuteReader())
			{
				if (objReader.Read()) Fill(objEntity, objColumns, objReader);
			}
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			return RetrieveEntitys(objCriteria).FirstOrDefault();
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
		{
			Dictionary<string, PropertyInfo> objColumns = new Dictionary<string, PropertyInfo>();
			string strSql = "SELECT * FROM " + Table(objCriteria.EntityType, objColumns);
			string strWhere = objCriteria.Where.Sql();
			if (strWhere != "") strSql += " WHERE " + strWhere;
			if (objCriteria.Orders.Count > 0) strSql += " ORDER BY " + string.Join(", ", objCriteria.Orders);
			if (objCriteria.Top > 0) strSql += " LIMIT " + objCriteria.Top;

			List<EntityObject> objEntitys = new List<EntityObject>();
			using (SqliteDataReader objReader = Command(strSql).ExecuteReader())
			{
				while (objReader.Read())
				{
					EntityObject objEntity = (EntityObject) Activator.CreateInstance(objCriteria.EntityType);
					Fill(objEntity, objColumns, objReader);
					objEntitys.Add(objEntity);
				}
			}
			return objEntitys;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			return RetrieveEntitys(objCriteria).Cast<T>().ToList();
		}

		// Inserts an entity that was not loaded, updates one that was
		public void SaveChanges(EntityObject objEntity)
		{
			Dictionary<string, PropertyInfo> objColumns = new Dictionary<string, PropertyInfo>();
			string strTable = Table(objEntity.GetType(), objColumns);
			List<string> strNames = objColumns.Keys.ToList();
			string strSql = objEntity.Verified
				? "UPDATE " + strTable + " SET " + string.Join(", ", strNames.Select((n, i) => n + " = @p" + i)) + " WHERE " + KeyWhere(strTable, strNames)
				: "INSERT INTO " + strTable + " (" + string.Join(", ", strNames) + ") VALUES (" + string.Join(", ", strNames.Select((n, i) => "@p" + i)) + ")";
			Command(strSql, Values(objEntity, objColumns, strNames)).ExecuteNonQuery();
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			Dictionary<string, PropertyInfo> objColumns = new Dictionary<string, PropertyInfo>();
			string strTable = Table(objEntity.GetType(), objColumns);
			List<string> strKeys = Keys(strTable);
			Command("DELETE FROM " + strTable + " WHERE " + KeyWhere(strTable, strKeys), Values(objEntity, objColumns, strKeys)).ExecuteNonQuery();
		}
	}

	public class QueryRows
	{
		private StreamContext _Trans;
		private SqliteDataReader _Reader;
		private int _Count = 0;

		public string CommandText = "";
		public int Top = 0;
		public bool EOF = true;

		public QueryRows(StreamContext Trans) { _Trans = Trans; }

		public void Open()
		{
			_Reader = _Trans.Command(CommandText).ExecuteReader();
			MoveNext();
		}

		public object this[int index] { get { return _Reader.GetValue(index); } }

		public void MoveNext()
		{
			EOF = (Top > 0 && _Count >= Top) || !_Reader.Read();
			_Count++;
		}

		public void Close() { _Reader.Close(); }
	}
}
