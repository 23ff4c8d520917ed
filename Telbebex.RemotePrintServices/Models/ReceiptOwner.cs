using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
	/// <summary>
	/// The company that sells.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class ReceiptOwner
	{
		#region Class Variables

		private string codeField;
		private string nameField;
		private string addressField;
		private string cityField;
		private string phoneField;
		private string eMailField;
		/// <summary>
		/// MOL, TAXID and VATID are matched as element names verbatim, in upper case.
		/// </summary>
		private string mOLField;
		private string tAXIDField;
		private string vATIDField;

		#endregion

		#region Properties

		public string Code
		{
			get
			{
				return this.codeField;
			}
			set
			{
				this.codeField = value;
			}
		}

		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public string Address
		{
			get
			{
				return this.addressField;
			}
			set
			{
				this.addressField = value;
			}
		}

		public string City
		{
			get
			{
				return this.cityField;
			}
			set
			{
				this.cityField = value;
			}
		}

		public string Phone
		{
			get
			{
				return this.phoneField;
			}
			set
			{
				this.phoneField = value;
			}
		}

		/// <summary>
		/// The lower-case "e" is part of the element name. XmlSerializer matches it exactly, so the
		/// tag must be "eMail".
		/// </summary>
		public string eMail
		{
			get
			{
				return this.eMailField;
			}
			set
			{
				this.eMailField = value;
			}
		}

		public string MOL
		{
			get
			{
				return this.mOLField;
			}
			set
			{
				this.mOLField = value;
			}
		}

		public string TAXID
		{
			get
			{
				return this.tAXIDField;
			}
			set
			{
				this.tAXIDField = value;
			}
		}

		public string VATID
		{
			get
			{
				return this.vATIDField;
			}
			set
			{
				this.vATIDField = value;
			}
		}

		#endregion
	}
}
