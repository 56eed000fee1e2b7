// Stand-in for the maker's Ixlelin.Framework.Util: checks, conversions, request values, trace and exceptions.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }
		public static bool IsNullOrEmpty(DateTime value) { return value == DateTime.MinValue; }
		public static bool IsNullOrEmpty(decimal value) { return value == 0; }
	}

	// Named values of one row; an unset name gives ""
	public class VContexts : Dictionary<string, string>
	{
		public new string this[string key]
		{
			get { string strValue; return TryGetValue(key, out strValue) ? strValue : ""; }
			set { base[key] = value; }
		}

		public string getValue(string key) { return this[key]; }

		public int getInteger(string key)
		{
			int iValue;
			int.TryParse(this[key], out iValue);
			return iValue;
		}

		public bool getBoolean(string key) { return this[key] == "YES" || this[key] == "1"; }
	}

	public class LogisticException : Exception
	{
		public string Name;
		public string Logistic;
		public string Refx;

		public LogisticException(string Name, string Logistic, string Refx) : base(Name + " " + Logistic + " " + Refx)
		{
			this.Name = Name;
			this.Logistic = Logistic;
			this.Refx = Refx;
		}
	}

	public class XConvert
	{
		public string ZZLiveBlock = "";
		public StreamContext Trans;

		public string ToString(object value)
		{
			if (value is DateTime)
			{
				return (DateTime) value == DateTime.MinValue ? "" : ((DateTime) value).ToString("yyyy-MM-dd");
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public DateTime ToDateTime(string value)
		{
			DateTime dtValue;
			DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue);
			return dtValue;
		}

		public decimal ToDecimal(string value)
		{
			decimal dValue;
			decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue);
			return dValue;
		}

		public string ToDateTimeString(DateTime value)
		{
			return value == DateTime.MinValue ? "" : value.ToString("yyyy-MM-dd HH:mm:ss");
		}
	}

	public class Spliter
	{
		private string _Data;
		private VContexts _Values = new VContexts();

		public char Separator = '|';
		public char Separatorb = '=';
		public bool DecodeBase64 = false;

		public Spliter(string data) { _Data = data; }

		public void Split()
		{
			foreach (string strPart in _Data.Split(Separator))
			{
				string strPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(strPart)) : strPart;
				int iAt = strPair.IndexOf(Separatorb);
				if (iAt > 0) _Values[strPair.Substring(0, iAt)] = strPair.Substring(iAt + 1);
			}
		}

		public string this[string key] { get { return _Values[key]; } }
	}

	public class ZZGeneral
	{
		public static string Base64Encoder(string data)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
		}

		public static string XRequest(string name)
		{
			return HttpContext.Current.Request[name] ?? "";
		}

		// appSettings DbName with ~ resolved at the site root, read once: the web configuration can't be read outside the host
		private static readonly string _DbName = (ConfigurationManager.AppSettings["DbName"] ?? "").Replace("~", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));

		public static string DbName() { return _DbName; }
	}

	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string file, string message)
		{
			if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(file + " DEBUG " + message);
		}

		public static void Error(string file, string message) { Console.Error.WriteLine(file + " ERROR " + message); }

		public static void Error(string file, Exception exception) { Error(file, exception.ToString()); }
	}
}
