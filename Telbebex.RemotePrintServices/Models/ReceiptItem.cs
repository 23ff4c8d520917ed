using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
	/// <summary>
	/// One line of a receipt: an item, or a free text when FreeText is set.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class ReceiptItem
	{
		#region Class Variables

		private string codeField;
		private string nameField;
		/// <summary>
		/// These doubles read as 0 when their elements are absent. Unlike ReceiptPartner, this
		/// class has no nullable fields, so 0 and missing cannot be told apart.
		/// </summary>
		private double priceField;
		private double quantityField;
		private string taxGroupField;
		private double taxPercentField;
		private string descriptionField;
		/// <summary>
		/// FreeText being set marks the line as text rather than an item.
		/// </summary>
		private string freeTextField;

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

		public double Price
		{
			get
			{
				return this.priceField;
			}
			set
			{
				this.priceField = value;
			}
		}

		public double Quantity
		{
			get
			{
				return this.quantityField;
			}
			set
			{
				this.quantityField = value;
			}
		}

		public string TaxGroup
		{
			get
			{
				return this.taxGroupField;
			}
			set
			{
				this.taxGroupField = value;
			}
		}

		public double TaxPercent
		{
			get
			{
				return this.taxPercentField;
			}
			set
			{
				this.taxPercentField = value;
			}
		}

		public string Description
		{
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}

		public string FreeText
		{
			get
			{
				return this.freeTextField;
			}
			set
			{
				this.freeTextField = value;
			}
		}

		#endregion
	}
}
