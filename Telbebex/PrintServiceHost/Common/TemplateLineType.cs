/*
 * Four kinds of template line. Their numeric values feed the sort order in TemplateLineField, so
 * renumbering them reorders the grid.
 */
namespace Telbebex.PrintServiceHost.Common
{
    public enum TemplateLineType
    {
        Header = 0,
        Detail = 1,
        Total = 2,
        Footer = 3
    }
}
