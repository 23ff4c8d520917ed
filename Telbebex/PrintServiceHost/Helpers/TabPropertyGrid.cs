using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telbebex.PrintServiceHost.Helpers
{
    /// <summary>
    /// A property grid in which Tab moves to the next row and Shift+Tab to the previous one.
    /// </summary>
    public class TabPropertyGrid : PropertyGrid
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Tab && SelectedGridItem != null)
            {
                GridItem root = SelectedGridItem;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }

                List<GridItem> rows = Rows(root).ToList();
                int next = rows.IndexOf(SelectedGridItem) + ((keyData & Keys.Shift) == Keys.Shift ? -1 : 1);
                if (next >= 0 && next < rows.Count)
                {
                    rows[next].Select();
                    return true;
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        private static IEnumerable<GridItem> Rows(GridItem parent)
        {
            foreach (GridItem item in parent.GridItems)
            {
                if (item.GridItemType == GridItemType.Property)
                {
                    yield return item;
                }

                foreach (GridItem row in Rows(item))
                {
                    yield return row;
                }
            }
        }
    }
}
