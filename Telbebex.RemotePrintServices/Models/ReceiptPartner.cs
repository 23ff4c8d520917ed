using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
	/// <summary>
	/// The customer; the optional amounts stay null when their elements are absent.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class ReceiptPartner
	{
		#region Class Variables

		private string codeField;
		private string nameField;
		private string addressField;
		private string cityField;
		private string phoneField;
		private string mOLField;
		private string tAXIDField;
		private string vATIDField;
		/// <summary>
		/// Kept as a string, so leading zeros and non-digit characters survive deserialization.
		/// </summary>
		private string cardNumberField;
		private string groupField;
		private string note1Field;
		private string note2Field;
		/// <summary>
		/// Nullable, so a missing element stays null while an element holding 0 reads as 0. Code
		/// that uses them has to handle both cases.
		/// </summary>
		private double? balanceField;
		private double? dutyField;
		private int? paymentDaysField;

		#endregion

		#region Properties

		/// <summary>
		/// Element names follow the property names exactly. Renaming any property breaks existing
		/// senders.
		/// </summary>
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

		public string CardNumber
		{
			get
			{
				return this.cardNumberField;
			}
			set
			{
				this.cardNumberField = value;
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

		public string Note1
		{
			get
			{
				return this.note1Field;
			}
			set
			{
				this.note1Field = value;
			}
		}

		public string Note2
		{
			get
			{
				return this.note2Field;
			}
			set
			{
				this.note2Field = value;
			}
		}

		public double? Balance
		{
			get
			{
				return this.balanceField;
			}
			set
			{
				this.balanceField = value;
			}
		}

		public double? Duty
		{
			get
			{
				return this.dutyField;
			}
			set
			{
				this.dutyField = value;
			}
		}

		public int? PaymentDays
		{
			get
			{
				return this.paymentDaysField;
			}
			set
			{
				this.paymentDaysField = value;
			}
		}

		#endregion
	}
}
