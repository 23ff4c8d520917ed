/*
 * A serializable receipt outcome that holds the sender, numeric codes, a total, identifiers, a
 * date and an error message. Opertype keeps the raw operation code, and OperationType reads that
 * code back as an enum. Setting ReceiptDate also fills ReceiptOADate.
 */
using System;
using System.Xml.Serialization;
using Telbebex.RemotePrintServices.Models;

namespace Telbebex.RemotePrintServices.Models
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class ReceiptResult
	{
		#region Class Variables

		private string senderField;
		private int countryField;
		private int receiptTypeField;
		private int acctField;
		private int opertypeField;
		private double totalField;
		private string ecrID;
		private string receiptID;
		private DateTime receiptDate;
		private double receiptOADate;
		private string errorField;

        /// <summary>
        /// This starts at 7 rather than zero, so a new or deserialized instance keeps 7 unless the
        /// input sets this value.
        /// </summary>
        private int extendedReportType = 7;

		#endregion

		#region Properties

		public string Sender
		{
			get
			{
				return this.senderField;
			}
			set
			{
				this.senderField = value;				
			}
		}

		public int Country
		{
			get
			{
				return this.countryField;
			}
			set
			{
				this.countryField = value;
			}
		}

		public int ReceiptType
		{
			get
			{
				return this.receiptTypeField;
			}
			set
			{
				this.receiptTypeField = value;
			}
		}

		public int Acct
		{
			get
			{
				return this.acctField;
			}
			set
			{
				this.acctField = value;
			}
		}

		public int Opertype
		{
			get
			{
				return this.opertypeField;
			}
			set
			{
				this.opertypeField = value;
			}
		}

		/// <summary>
		/// XmlSerializer skips this because it is read-only. Opertype 34 gives Refund, 36 gives
		/// AdvancePayment, and any other value, including the default 0, gives Sale.
		/// </summary>
		public CommonEnums.OperType OperationType
		{
			get
			{
				switch (opertypeField)
				{
					case 34:
						return CommonEnums.OperType.Refund;
					case 36:
						return CommonEnums.OperType.AdvancePayment;
					default:
						return CommonEnums.OperType.Sale;
					 
				}

			}
		}

		public double Total
		{
			get
			{
				return this.totalField;
			}
			set
			{
				this.totalField = value;
			}
		}

		public string ECRID
		{
			get
			{
				return this.ecrID;
			}
			set
			{
				this.ecrID = value;
			}
		}

        public string ReceiptID
		{
			get
			{
				return this.receiptID;
			}
			set
			{
				this.receiptID = value;
			}
		}

		public System.DateTime ReceiptDate
		{
			get
			{
				return this.receiptDate;
			}
			set
			{
				this.receiptDate = value;
				// Stores the OLE Automation form of the date; for example, midnight on 31 December
				// 1899 gives 1.0.
				this.ReceiptOADate = value.ToOADate();

			}
		}

		/// <summary>
		/// This can also be set on its own, which leaves ReceiptDate unchanged.
		/// </summary>
		public double ReceiptOADate
		{
			get
			{
				return this.receiptOADate;
			}
			set
			{
				this.receiptOADate = value;
			}
		}

		public string Error
		{
			get
			{
				return this.errorField;
			}
			set
			{
				this.errorField = value;
			}
		}

        public int ExtendedReportType
        {
            get
            {
                return this.extendedReportType;
            }
            set
            {
                this.extendedReportType = value;
            }
        }
		#endregion
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. Fields stay at their defaults
        /// apart from the initializer for ExtendedReportType.
        /// </summary>
        public ReceiptResult()
        {
                
        }
	}
}
