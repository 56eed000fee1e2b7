/*
 * Holds one exchange-rate record for the screen: currency code, start code, start date and rate
 * are mapped to CCYRTBH columns, and a currency name is mapped from VARIABLE. Besides the mapped
 * values it carries status, activity and audit strings and an exception list, which the model call
 * fills and the UI layer reads to decide whether to commit and to show the record. PK_DATA turns
 * the two key codes into one string that the PICKUP path of the UI can split back into codes.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.Framework;
#pragma warning disable 109, 114, 219, 429, 168, 162
namespace Ixlelin.UserPanel
{
    public class UID02143AE : EntityObject
    {
		/// <summary>
		/// Strings start empty rather than null, so PK_DATA can concatenate them while no setter
		/// has assigned null.
		/// </summary>
		private	string _CCY_CODE = "";
		private	string _START_CODE = "";
		private	string _CCY_NAME01 = "";
		/// <summary>
		/// Has no initializer, so it reads as DateTime.MinValue until a value is assigned.
		/// </summary>
		private	DateTime _START_DATE ;
		private	Decimal _XCHG_RATE = 0;
        
        /// <summary>
        /// Public list that the UI layer checks after each model call: an empty list is taken as
        /// success, and the list is always copied to the view.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        
		private string _DATA_ATVT_CODE = "";
		/// <summary>
		/// Starts as "Unproven"; the UI's OnRetrieve copies a returned entity into the view only
		/// when this reads "Verified".
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		private string _ATVT_CODE = "";
		private string _P_DATA = "";
		/// <summary>
		/// Each entity gets its own new Wxf instance, so the property is non-null until someone
		/// assigns null.
		/// </summary>
		private Wxf _Wxf = new Wxf();
		
		#region Zeffi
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

	    /// <summary>
	    /// Unlike the other mapped properties, this one points at the VARIABLE table, not CCYRTBH.
	    /// </summary>
	    [AttributeMapping(TableName = "VARIABLE", ColumnName = "CCY_NAME01")]
	    public string CCY_NAME01
	    {
		    get { return this._CCY_NAME01; }
		    set { this._CCY_NAME01 = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "START_DATE")]
	    public DateTime START_DATE
	    {
		    get { return this._START_DATE; }
		    set { this._START_DATE = value; }
	    }

	    [AttributeMapping(TableName = "CCYRTBH", ColumnName = "XCHG_RATE")]
	    public decimal XCHG_RATE
	    {
		    get { return this._XCHG_RATE; }
		    set { this._XCHG_RATE = value; }
	    }

        #endregion //Zeffi

		#region Ixlelin
		public string DATA_STATUS_CODE
		{
			get { return this._DATA_STATUS_CODE; }
			set { this._DATA_STATUS_CODE = value; }
		}

		public string DATA_ATVT_CODE
		{
			get { return this._DATA_ATVT_CODE; }
			set { this._DATA_ATVT_CODE = value; }
		}

		public string ATVT_CODE
		{
			get { return this._ATVT_CODE; }
			set { this._ATVT_CODE = value; }
		}

        public string P_DATA
        {
            get { return this._P_DATA; }
            set { this._P_DATA = value; }
        }
        
        public Wxf Wxf
        {
            get { return this._Wxf; }
            set { this._Wxf = value; }
        }		

        #endregion //Ixlelin
        /// <summary>
        /// Encodes each "NAME=value" pair to Base64 separately and joins the two with '|', so a
        /// value holding '|' or '=' cannot break the split done in the UI's PICKUP branch.
        /// </summary>
        public string PK_DATA
        {
            get
            {
                return ZZGeneral.Base64Encoder("CCY_CODE=" + this.CCY_CODE) + "|" + ZZGeneral.Base64Encoder("START_CODE=" + this.START_CODE); 
            }
        }
		
		#region UZ
		private	string _USECURITY_CODE1 = "";
		private	string _USECURITY_CODE2 = "";
		private	string _USECURITY_CODE3 = "";
		private	string _USECURITY_CODE4 = "";
		private	string _USECURITY_CODE5 = "";
		private	string _USECURITY_CODE6 = "";
		/// <summary>
		/// Starts at 50, while every other field in this region starts as an empty string.
		/// </summary>
		private	int _USECURITY_RIGHT = 50;		
		/// <summary>
		/// The audit dates are held as strings, unlike START_DATE, which is a DateTime.
		/// </summary>
		private	string _UZADD_DATE = "";
		private	string _UZADD_USER = "";
		private	string _UZCHG_DATE = "";
		private	string _UZCHG_USER = "";
		
		public string USECURITY_CODE1
		{
			get { return this._USECURITY_CODE1; }
			set { this._USECURITY_CODE1 = value; }
		}

		public string USECURITY_CODE2
		{
			get { return this._USECURITY_CODE2 ; }
			set { this._USECURITY_CODE2  = value; }
		}

		public string USECURITY_CODE3
		{
			get { return this._USECURITY_CODE3 ; }
			set { this._USECURITY_CODE3  = value; }
		}

		public string USECURITY_CODE4
		{
			get { return this._USECURITY_CODE4 ; }
			set { this._USECURITY_CODE4  = value; }
		}

		public string USECURITY_CODE5
		{
			get { return this._USECURITY_CODE5 ; }
			set { this._USECURITY_CODE5  = value; }
		}

		public string USECURITY_CODE6
		{
			get { return this._USECURITY_CODE6 ; }
			set { this._USECURITY_CODE6  = value; }
		}

		public int USECURITY_RIGHT
		{
			get { return this._USECURITY_RIGHT ; }
			set { this._USECURITY_RIGHT  = value; }
		}
		
		public string UZADD_DATE
		{
			get { return this._UZADD_DATE ; }
			set { this._UZADD_DATE  = value; }
		}

		public string UZADD_USER
		{
			get { return this._UZADD_USER ; }
			set { this._UZADD_USER  = value; }
		}

		public string UZCHG_DATE
		{
			get { return this._UZCHG_DATE ; }
			set { this._UZCHG_DATE  = value; }
		}

		public string UZCHG_USER
		{
			get { return this._UZCHG_USER ; }
			set { this._UZCHG_USER  = value; }
		}


        #endregion //UZ

    }
}
