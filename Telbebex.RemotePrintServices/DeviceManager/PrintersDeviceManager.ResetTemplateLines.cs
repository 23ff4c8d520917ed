/*
 * Fixes the driver's template section sizes, then blanks each line in every section; nothing
 * happens when no driver is attached.
 */
namespace Telbebex.RemotePrintServices.DeviceManager
{
    public partial class PrintersDeviceManager : DriverDeviceManager
    {
        private void ResetTemplateLines()
        {
            if (driver != null)
            {
                // Sizes are set first because each loop below reads its upper bound back from
                // these properties.
                driver.Headers = 8;
                driver.Footers = 8;
                driver.Details = 4;
                driver.Totals = 10;

                for (int i = 0; i < driver.Headers; i++)
                {
                    // Writes empty text at each index from 0 up to one below the Headers count.
                    driver.SetHeaderLine(i, string.Empty);
                }
                for (int i = 0; i < driver.Details; i++)
                {
                    driver.SetDetailLine(i, string.Empty);
                }
                for (int i = 0; i < driver.Totals; i++)
                {
                    driver.SetTotalLine(i, string.Empty);
                }
                for (int i = 0; i < driver.Footers; i++)
                {
                    driver.SetFooterLine(i, string.Empty);
                }
            }
        }
    }
}
