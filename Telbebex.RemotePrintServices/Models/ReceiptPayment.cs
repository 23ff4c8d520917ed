using System;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
	/// <summary>
	/// The amounts paid by each means of payment.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class ReceiptPayment
	{
		#region Class Variables

		/// <summary>
		/// Every means of payment defaults to 0 when its element is missing, so it reads as nothing
		/// paid that way.
		/// </summary>
		private double cashField;
		private double cardField;
		private double accountField;
		private double voucherField;
		private double advancedField;

		#endregion

		#region Properties

		public double Cash
		{
			get
			{
				return this.cashField;
			}
			set
			{
				this.cashField = value;
			}
		}

		public double Card
		{
			get
			{
				return this.cardField;
			}
			set
			{
				this.cardField = value;
			}
		}

		public double Account
		{
			get
			{
				return this.accountField;
			}
			set
			{
				this.accountField = value;
			}
		}

		public double Voucher
		{
			get
			{
				return this.voucherField;
			}
			set
			{
				this.voucherField = value;
			}
		}

		public double Advanced
		{
			get
			{
				return this.advancedField;
			}
			set
			{
				this.advancedField = value;
			}
		}

		#endregion
	}
}
