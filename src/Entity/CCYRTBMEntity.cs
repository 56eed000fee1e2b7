// Entity of table CCYRTBM: the currency master.
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Holds one row of CCYRTBM. Both properties are mapped to columns of the same name, both start
    /// as empty strings, and their setters accept any value, null included.
    /// </summary>
    public class CCYRTBMEntity : EntityObject
    {
		private	string _CCY_CODE = "";
		private	string _CCY_NAME01 = "";

	    [AttributeMapping(TableName = "CCYRTBM", ColumnName = "CCY_CODE")]
	    public string CCY_CODE
	    {
		    get { return this._CCY_CODE; }
		    set { this._CCY_CODE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBM", ColumnName = "CCY_NAME01")]
	    public string CCY_NAME01
	    {
		    get { return this._CCY_NAME01; }
		    set { this._CCY_NAME01 = value; }
	    }
    }
}
