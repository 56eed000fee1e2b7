// Entity of table CCYRTBH: the exchange rate of a currency from a start date.
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Holds one row of CCYRTBH in plain backing fields. Every public property carries an
    /// AttributeMapping that names this table and a column with the same name as the property, and
    /// its accessors read or write the field with no checks or conversion.
    /// </summary>
    public class CCYRTBHEntity : EntityObject
    {
		/// <summary>
		/// The string fields start as empty strings rather than null, so a new instance returns ""
		/// from these properties. The setters do not reject null, so this holds only until null is
		/// assigned.
		/// </summary>
		private	string _CCY_CODE = "";
		private	string _START_CODE = "";
		/// <summary>
		/// With no initializer, START_DATE keeps default(DateTime), which is DateTime.MinValue,
		/// until it is set. A reader cannot tell an unset date from one set to that value.
		/// </summary>
		private	DateTime _START_DATE;
		/// <summary>
		/// A decimal keeps the rate exact in base ten. It stays 0 until assigned.
		/// </summary>
		private	decimal _XCHG_RATE = 0;
		/// <summary>
		/// ZADD_DATE and ZCHG_DATE also start at DateTime.MinValue because they have no
		/// initializer.
		/// </summary>
		private	DateTime _ZADD_DATE;
		private	string _ZADD_USER = "";
		private	DateTime _ZCHG_DATE;
		private	string _ZCHG_USER = "";
		private	string _ZSECURITY_CODE1 = "";
		private	string _ZSECURITY_CODE2 = "";
		private	string _ZSECURITY_CODE3 = "";
		private	string _ZSECURITY_CODE4 = "";
		private	string _ZSECURITY_CODE5 = "";
		private	string _ZSECURITY_CODE6 = "";
		/// <summary>
		/// The only int field, it starts at 0.
		/// </summary>
		private	int _ZSECURITY_RIGHT = 0;

	    /// <summary>
	    /// ColumnName is a literal string, so it does not follow the property if the property is
	    /// renamed. Editing the string changes which column the property is tied to.
	    /// </summary>
	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "CCY_CODE")]
	    public string CCY_CODE
	    {
		    get { return this._CCY_CODE; }
		    set { this._CCY_CODE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "START_CODE")]
	    public string START_CODE
	    {
		    get { return this._START_CODE; }
		    set { this._START_CODE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "START_DATE")]
	    public DateTime START_DATE
	    {
		    get { return this._START_DATE; }
		    set { this._START_DATE = value; }
	    }

	    /// <summary>
	    /// The setter accepts any decimal, including zero or negative values, because no range
	    /// check is made here.
	    /// </summary>
	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "XCHG_RATE")]
	    public decimal XCHG_RATE
	    {
		    get { return this._XCHG_RATE; }
		    set { this._XCHG_RATE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZADD_DATE")]
	    public DateTime ZADD_DATE
	    {
		    get { return this._ZADD_DATE; }
		    set { this._ZADD_DATE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZADD_USER")]
	    public string ZADD_USER
	    {
		    get { return this._ZADD_USER; }
		    set { this._ZADD_USER = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZCHG_DATE")]
	    public DateTime ZCHG_DATE
	    {
		    get { return this._ZCHG_DATE; }
		    set { this._ZCHG_DATE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZCHG_USER")]
	    public string ZCHG_USER
	    {
		    get { return this._ZCHG_USER; }
		    set { this._ZCHG_USER = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_CODE1")]
	    public string ZSECURITY_CODE1
	    {
		    get { return this._ZSECURITY_CODE1; }
		    set { this._ZSECURITY_CODE1 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_CODE2")]
	    public string ZSECURITY_CODE2
	    {
		    get { return this._ZSECURITY_CODE2; }
		    set { this._ZSECURITY_CODE2 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_CODE3")]
	    public string ZSECURITY_CODE3
	    {
		    get { return this._ZSECURITY_CODE3; }
		    set { this._ZSECURITY_CODE3 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_CODE4")]
	    public string ZSECURITY_CODE4
	    {
		    get { return this._ZSECURITY_CODE4; }
		    set { this._ZSECURITY_CODE4 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_CODE5")]
	    public string ZSECURITY_CODE5
	    {
		    get { return this._ZSECURITY_CODE5; }
		    set { this._ZSECURITY_CODE5 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_CODE6")]
	    public string ZSECURITY_CODE6
	    {
		    get { return this._ZSECURITY_CODE6; }
		    set { this._ZSECURITY_CODE6 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "ZSECURITY_RIGHT")]
	    public int ZSECURITY_RIGHT
	    {
		    get { return this._ZSECURITY_RIGHT; }
		    set { this._ZSECURITY_RIGHT = value; }
	    }
    }
}
