using System;
using System.Data;

using GALTAVO.Framework.Extensions;

namespace FennoTia.WebApps
{
	/// <summary>
	/// An inspector and the certification of the inspector.
	/// </summary>
	public class Inspector
	{
		/// <summary>
		/// Values are read once from the row and trimmed; null text columns become empty strings.
		/// </summary>
		private int _Id;
		private string _Name;
		private string _Title;
		private string _MimeType;
		private string _Extension;
		private byte[] _Data;


		/// <summary>
		/// Get the ID of the inspector.
		/// </summary>
		public int		Id			{ get { return _Id; } }

		/// <summary>
		/// Get the name of the inspector.
		/// </summary>
		public string	Name		{ get { return _Name; } }

		/// <summary>
		/// Get the title of the inspector.
		/// </summary>
		public string	Title		{ get { return _Title; } }

		/// <summary>
		/// Get the lookup key of the inspector.
		/// </summary>
		public string	Key			{ get { return _Name.ToLower(); } }

		/// <summary>
		/// Get the file name for the certification of the inspector.
		/// </summary>
		public string	FileName	{ get { return _Name.Replace(" ", "_") + "." + _Extension; } }

		/// <summary>
		/// Get the MIME type of the certification of the inspector.
		/// </summary>
		public string	MimeType	{ get { return _MimeType; } }

		/// <summary>
		/// Get the file extension of the certification of the inspector.
		/// </summary>
		public string	Extension	{ get { return _Extension; } }

		/// <summary>
		/// Get the binary data of the certification of the inspector.
		/// </summary>
		public byte[]	Data		{ get { return _Data; } }

		/// <summary>
		/// Get the whether the certification of the inspector has any binary data.
		/// </summary>
		public bool		HasData		{ get { return !_Data.IsNull(); } }


		/// <summary>
		/// Create a new instance of the Inspector class.
		/// </summary>
		/// <param name="oRow">The data row of the inspector.</param>
		public Inspector(DataRow oRow)
		{
			// The id is cast directly, so a null inspector_id throws.
			_Id = (int)oRow["inspector_id"];
			_Name = oRow["description"].AsString("").Trim();
			_Title = oRow["title"].AsString("").Trim();
			// A null blob is kept as null so HasData can tell a missing certificate apart.
			_Data = oRow["data"] == DBNull.Value ? null : (byte[])oRow["data"];
			_MimeType = oRow["mime_type"].AsString("").Trim();
			_Extension = oRow["extension"].AsString("").Trim();
		}
	}
}
