using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Telbebex.RemotePrintServices.Models
{
	/// <summary>
	/// The document that a client sends to GetMessage and PostMessage, read by XmlSerializer.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "", IsNullable = false)]
	public class Receipt
	{
		#region Class Variables

		/// <summary>
		/// The raw ints are cast by PrintService: Country to TCountry, which picks the printer
		/// configuration, and ReceiptType to ReceiptTypes.
		/// </summary>
		private int countryField;
		private int receiptTypeField;
		private int acctField;
		private int opertypeField;
		private double totalField;
		/// <summary>
		/// PrintService reads ExtendedReport only when ReceiptType is ExtendedReport.
		/// </summary>
		private ReceiptExtendedReport extendedReportField;
		private ReceiptPayment paymentField;
		private ReceiptPartner partnerField;
		private ReceiptOwner ownerField;
		private ReceiptLocation locationField;
		private ReceiptOperator operatorField;
		private ScriptLines scriptsField;
		private ScriptInfoData scriptInfoField;
		private List<ReceiptItem> itemsField;

		#endregion

		#region Properties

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

		public ReceiptExtendedReport ExtendedReport
		{
			get
			{
				return this.extendedReportField;
			}
			set
			{
				this.extendedReportField = value;
			}
		}

		public ReceiptPayment Payment
		{
			get
			{
				return this.paymentField;
			}
			set
			{
				this.paymentField = value;
			}
		}

		public ReceiptPartner Partner
		{
			get
			{
				return this.partnerField;
			}
			set
			{
				this.partnerField = value;
			}
		}

		public ReceiptOwner Owner
		{
			get
			{
				return this.ownerField;
			}
			set
			{
				this.ownerField = value;
			}
		}

		public ReceiptLocation Location
		{
			get
			{
				return this.locationField;
			}
			set
			{
				this.locationField = value;
			}
		}

		public ReceiptOperator Operator
		{
			get
			{
				return this.operatorField;
			}
			set
			{
				this.operatorField = value;
			}
		}

		public ScriptLines Scripts
		{
			get
			{
				return this.scriptsField;
			}
			set
			{
				this.scriptsField = value;
			}
		}

		public ScriptInfoData ScriptInfo
		{
			get
			{
				return this.scriptInfoField;
			}
			set
			{
				this.scriptInfoField = value;
			}
		}

		/// <summary>
		/// Serialized as an Items element that wraps one Item element per entry.
		/// </summary>
		[XmlArrayItem("Item", IsNullable = false)]
		public List<ReceiptItem> Items
		{
			get
			{
				return this.itemsField;
			}
			set
			{
				this.itemsField = value;
			}
		}

		/// <summary>
		/// Derived from Opertype as in ReceiptResult: 34 is Refund, 36 is AdvancePayment, any other
		/// value is Sale.
		/// </summary>
		public CommonEnums.OperType OperationType
		{
			get
			{
				// Keep these case values in step with how ReceiptResult reads Opertype.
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

		#endregion

		public Receipt()
		{
			// The list starts empty, not null, so Items can be enumerated even when the Items
			// element is absent.
			this.itemsField = new List<ReceiptItem>();
		}
	}
}
