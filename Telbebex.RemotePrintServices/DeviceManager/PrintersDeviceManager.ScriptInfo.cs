/*
 * Copies the partner, owner, location, operator and caption texts of a receipt into the driver's
 * ScriptInfo, one property at a time. Each section is copied only when the receipt carries it, so
 * a missing section leaves the matching ScriptInfo properties with whatever values they already
 * held. Any exception raised while copying is logged and swallowed, so the caller never sees it.
 */
using System;
using MessageForTestConnection;
using ErrorHandling;

namespace Telbebex.RemotePrintServices.DeviceManager
{
   public partial class PrintersDeviceManager : DriverDeviceManager
    {
       /// <summary>
       /// The only input is the receipt; the result is the changed state of driver.ScriptInfo, and
       /// nothing is returned.
       /// </summary>
       private void InitScriptInfo(Models.Receipt receipt)
       {
           // Without a driver there is nothing to fill, so the method returns quietly without
           // logging.
           if (driver == null)
           {
               return;
           }
           try
           {
               // A null receipt fails here inside the try, so it ends up logged by the catch below
               // instead of being thrown to the caller.
               if (receipt.Partner != null)
               {
                   driver.ScriptInfo.Partner = receipt.Partner.Name;
                   driver.ScriptInfo.PartnerAddress = receipt.Partner.Address;
                   // Balance, Duty and PaymentDays are assigned only when non-null, so a null
                   // never overwrites a value already held in ScriptInfo, while the other partner
                   // fields are copied even when null.
                   if (receipt.Partner.Balance != null)
                   {
                       driver.ScriptInfo.PartnerBalance = receipt.Partner.Balance;
                   }
                   driver.ScriptInfo.PartnerCardNumber = receipt.Partner.CardNumber;
                   driver.ScriptInfo.PartnerCity = receipt.Partner.City;
                   driver.ScriptInfo.PartnerCode = receipt.Partner.Code;
                   if (receipt.Partner.Duty != null)
                   {
                       driver.ScriptInfo.PartnerDuty = receipt.Partner.Duty;
                   }
                   driver.ScriptInfo.PartnerGroup = receipt.Partner.Group;
                   driver.ScriptInfo.PartnerMOL = receipt.Partner.MOL;
                   driver.ScriptInfo.PartnerNote1 = receipt.Partner.Note1;
                   driver.ScriptInfo.PartnerNote2 = receipt.Partner.Note2;
                   if (receipt.Partner.PaymentDays != null)
                   {
                       driver.ScriptInfo.PartnerPaymentDays = receipt.Partner.PaymentDays;
                   }
                   driver.ScriptInfo.PartnerPhone = receipt.Partner.Phone;
                   driver.ScriptInfo.PartnerTaxID = receipt.Partner.TAXID;
                   // PartnerTaxID takes TAXID and PartnerID takes VATID; the owner block below
                   // maps them the same way.
                   driver.ScriptInfo.PartnerID = receipt.Partner.VATID;
               }
               if (receipt.Owner != null)
               {
                   driver.ScriptInfo.Owner = receipt.Owner.Name;
                   driver.ScriptInfo.OwnerAddress = receipt.Owner.Address;
                   driver.ScriptInfo.OwnerCity = receipt.Owner.City;
                   driver.ScriptInfo.OwnerCode = receipt.Owner.Code;
                   driver.ScriptInfo.OwnereMail = receipt.Owner.eMail;
                   driver.ScriptInfo.OwnerMOL = receipt.Owner.MOL;
                   driver.ScriptInfo.OwnerPhone = receipt.Owner.Phone;
                   driver.ScriptInfo.OwnerTaxID = receipt.Owner.TAXID;
                   driver.ScriptInfo.OwnerID = receipt.Owner.VATID;
               }
               if (receipt.Location != null)
               {
                   driver.ScriptInfo.ObjectCode = receipt.Location.Code;
                   driver.ScriptInfo.ObjectGroup = receipt.Location.Group;
                   driver.ScriptInfo.Object = receipt.Location.Name;
               }
               if (receipt.Operator != null)
               {
                   driver.ScriptInfo.OperatorCode = receipt.Operator.Code;
                   driver.ScriptInfo.OperatorGroup = receipt.Operator.Group;
                   driver.ScriptInfo.Operator = receipt.Operator.Name;
               }
               // These are separate text blocks per section, distinct from the partner, owner,
               // location and operator data copied above.
               if (receipt.ScriptInfo != null)
               {
                   driver.ScriptInfo.CaptionInfo = receipt.ScriptInfo.Caption;
                   driver.ScriptInfo.PartnerInfo = receipt.ScriptInfo.Partner;
                   driver.ScriptInfo.ObjectInfo = receipt.ScriptInfo.Object;
                   driver.ScriptInfo.OperatorInfo = receipt.ScriptInfo.Operator;
                   driver.ScriptInfo.OwnerInfo = receipt.ScriptInfo.Owner;
                   driver.ScriptInfo.CommonInfo = receipt.ScriptInfo.Common;
                   driver.ScriptInfo.InvoiceInfo = receipt.ScriptInfo.Invoice;
                   driver.ScriptInfo.SDCInfo = receipt.ScriptInfo.SDC;
                   driver.ScriptInfo.UTMInfo = receipt.ScriptInfo.UTM;
               }
           }
           catch (Exception ex)
           {
               // Assignments made before the exception stay in ScriptInfo, so a failure can leave
               // it partly filled.
               ErrorHandling.LoggerHandler.LogFileWrite(
                 ErrorHandling.LoggerHandler.CreateErrorMessage(ex, "", "", "", DriverDeviceManager.Thisasm,
                 TestConnection.GetVersion(),
                 DriverDeviceManager.Module), true);
           }
       }
    }
}
