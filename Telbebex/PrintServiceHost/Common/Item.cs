namespace Telbebex.PrintServiceHost.Common
{
    /// <summary>
    /// An entry with an identifier, shown in lists by its name.
    /// </summary>
    public class Item
    {
        // the item identifier
        public int ID { get; set; }

        // the item name
        public string Name { get; set; }

        /// <summary>
        /// List controls show ToString, so the display text is the name and may be null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
