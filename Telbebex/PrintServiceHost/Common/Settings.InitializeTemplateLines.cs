/*
 * Builds the settings' template fields from the print driver's header, detail, total and footer
 * lines, in that order. Each line goes through AddTemplateField, which appends it to CustomFields
 * and stores its value under its name.
 */
using System.Collections.Generic;
using Telbebex.RemotePrintServices.DeviceManager;

namespace Telbebex.PrintServiceHost.Common
{
	public partial class Settings
	{
		#region Private Methods

		private void InitializeTemplateLines()
		{
			// Both collections are reset before the printer checks, so a missing or unsaved
			// printer leaves them empty rather than stale.
			customFields = new List<CustomField>();
			customFieldValues = new Dictionary<string, dynamic>();

			if (devicePrinter == null)
			{
				return;
			}

			if (devicePrinter.ID <= 0)
			{
				return;
			}
			int index = 0;

			//Headers
			while (index < printManager.Driver.Headers)
			{
				// Each section counts its index from zero, so a field is told apart by line type
				// plus index.
				AddTemplateField(TemplateLineType.Header, index, printManager.Driver.GetHeaderLine(index));
				index++;
			}

			//Details
			int j = 0;
			while (j < printManager.Driver.Details)
			{
				AddTemplateField(TemplateLineType.Detail, j, printManager.Driver.GetDetailLine(j));
				j++;
			}

			//Totals
			int k = 0;
			while (k < printManager.Driver.Totals)
			{
				AddTemplateField(TemplateLineType.Total, k, printManager.Driver.GetTotalLine(k));
				k++;
			}

			//Footers
			int i = 0;
			while (i < printManager.Driver.Footers)
			{
				AddTemplateField(TemplateLineType.Footer, i, printManager.Driver.GetFooterLine(i));
				i++;
			}
		}

		private void AddTemplateField(TemplateLineType lineType, int index, string value)
		{
			var field = new TemplateLineField(lineType, index, value);
			CustomFields.Add(field);
			// The value is stored through the indexer under the field's own name.
			this[field.Name] = field.Value;
		}

		#endregion
	}

}
