/*
 * Describes one editable string line of a print template as a CustomField for a property grid. Its
 * name, display name, sort order and attributes are all derived from the line type and a
 * zero-based index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbebex.PrintServiceHost.Common
{
    public class TemplateLineField : CustomField
    {
        #region General
        // the current line type
        public TemplateLineType LineType { get; private set; }

        // the current line index
        public int Index { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Sort order is index + (type + 1) * 100. Header index 0 gives 100, Detail index 2 gives
        /// 202, and Footer index 4 gives 404. Lines therefore group by type and then by index while
        /// the index stays below 100. Index 2 of Detail is named "Detail3" and displayed as "Detail
        /// 3". A null value is stored as "". Every line shares the "Printer" category attribute
        /// whatever its type.
        /// </summary>
        public TemplateLineField(TemplateLineType lineType, int index, string value)
        {
            string category;
            // setting the order to show properties
            var order = index + (((int)lineType + 1) * 100);

            // setting the category
            switch (lineType)
            {
                case TemplateLineType.Header:
                    category = "Header";
                    break;
                case TemplateLineType.Detail:
                    category = "Detail";
                    break;
                case TemplateLineType.Total:
                    category = "Total";
                    break;
                case TemplateLineType.Footer:
                    category = "Footer";
                    break;
                // Values outside the four defined types are named "Template".
                default:
                    category = "Template";
                    break;
            }

            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }

            this.LineType = lineType;
            this.Index = index;
            this.Name = category + (index + 1);
            this.DataType = typeof(string);
            this.Value = value;

            // setting the property attributes
            this.Attributes.AddRange(new List<Attribute>()
            {
                BrowsableAttribute.Yes,
                new PropertyOrderAttribute(order),
                new CustomSortedCategoryAttribute("Printer", 2),
                new DisplayNameAttribute(category + " " + (index + 1))
            });
        } 
        #endregion
    }
}
