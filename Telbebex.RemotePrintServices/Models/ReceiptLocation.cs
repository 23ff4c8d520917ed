using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
	/// <summary>
	/// The store or site where the receipt is made.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class ReceiptLocation
	{
		#region Class Variables

		/// <summary>
		/// Element names follow the property names. Renaming a property changes the XML that
		/// clients must send.
		/// </summary>
		private string codeField;
		private string nameField;
		private string groupField;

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

		public string Group
		{
			get
			{
				return this.groupField;
			}
			set
			{
				this.groupField = value;
			}
		}

		#endregion
	}
}
