using System;
using MessageForTestConnection;
using ErrorHandling;

namespace Telbebex.RemotePrintServices.DeviceManager
{
   public partial class PrintersDeviceManager : DriverDeviceManager
    {
       /// <summary>
       /// Copies the receipt's customer, company, store, cashier and caption texts into the
       /// driver's ScriptInfo template variables before printing. Each group is written only when
       /// its object on the receipt is present, so a missing group leaves those variables as they
       /// were.
       /// </summary>
       private void InitScriptInfo(Models.Receipt receipt)
       {
           // With no driver there is nowhere to write the variables, so the method returns without
           // logging anything.
           if (driver == null)
           {
               return;
           }
           // Any failure is logged and swallowed, so printing goes on even if some variables were
           // not set. Assignments made before the failing one stay in place.
           try
           {
               if (receipt.Partner != null)
               {
                   // The driver is accessed through dynamic, so a misspelled or unsupported
                   // ScriptInfo member fails only at run time and lands in the catch below.
                   dynamic PrintDocument1 = driver;
                   PrintDocument1.ScriptInfo.Partner = receipt.Partner.Name;
                   PrintDocument1.ScriptInfo.PartnerAddress = receipt.Partner.Address;
                   // Optional amounts are skipped when null, so the template keeps its previous or
                   // default value instead of receiving a null.
                   if (receipt.Partner.Balance != null)
                   {
                       PrintDocument1.ScriptInfo.PartnerBalance = receipt.Partner.Balance;
                   }
                   PrintDocument1.ScriptInfo.PartnerCardNumber = receipt.Partner.CardNumber;
                   PrintDocument1.ScriptInfo.PartnerCity = receipt.Partner.City;
                   PrintDocument1.ScriptInfo.PartnerCode = receipt.Partner.Code;
                   if (receipt.Partner.Duty != null)
                   {
                       PrintDocument1.ScriptInfo.PartnerDuty = receipt.Partner.Duty;
                   }
                   PrintDocument1.ScriptInfo.PartnerGroup = receipt.Partner.Group;
                   PrintDocument1.ScriptInfo.PartnerMOL = receipt.Partner.MOL;
                   PrintDocument1.ScriptInfo.PartnerNote1 = receipt.Partner.Note1;
                   PrintDocument1.ScriptInfo.PartnerNote2 = receipt.Partner.Note2;
                   if (receipt.Partner.PaymentDays != null)
                   {
                       PrintDocument1.ScriptInfo.PartnerPaymentDays = receipt.Partner.PaymentDays;
                   }
                   PrintDocument1.ScriptInfo.PartnerPhone = receipt.Partner.Phone;
                   PrintDocument1.ScriptInfo.PartnerTaxID = receipt.Partner.TAXID;
                   // The VAT number goes to PartnerID, not to a VAT-named variable, and the same
                   // holds for OwnerID.
                   PrintDocument1.ScriptInfo.PartnerID = receipt.Partner.VATID;
               }
               if (receipt.Owner != null)
               {
                   dynamic PrintDocument1 = driver;
                   PrintDocument1.ScriptInfo.Owner = receipt.Owner.Name;
                   PrintDocument1.ScriptInfo.OwnerAddress = receipt.Owner.Address;
                   PrintDocument1.ScriptInfo.OwnerCity = receipt.Owner.City;
                   PrintDocument1.ScriptInfo.OwnerCode = receipt.Owner.Code;
                   // The variable name OwnereMail must match the driver's template variable as
                   // written.
                   PrintDocument1.ScriptInfo.OwnereMail = receipt.Owner.eMail;
                   PrintDocument1.ScriptInfo.OwnerMOL = receipt.Owner.MOL;
                   PrintDocument1.ScriptInfo.OwnerPhone = receipt.Owner.Phone;
                   PrintDocument1.ScriptInfo.OwnerTaxID = receipt.Owner.TAXID;
                   PrintDocument1.ScriptInfo.OwnerID = receipt.Owner.VATID;
               }
               if (receipt.Location != null)
               {
                   dynamic PrintDocument1 = driver;
                   PrintDocument1.ScriptInfo.ObjectCode = receipt.Location.Code;
                   PrintDocument1.ScriptInfo.ObjectGroup = receipt.Location.Group;
                   PrintDocument1.ScriptInfo.Object = receipt.Location.Name;
               }
               if (receipt.Operator != null)
               {
                   dynamic PrintDocument1 = driver;
                   PrintDocument1.ScriptInfo.OperatorCode = receipt.Operator.Code;
                   PrintDocument1.ScriptInfo.OperatorGroup = receipt.Operator.Group;
                   PrintDocument1.ScriptInfo.Operator = receipt.Operator.Name;
               }
               // These caption texts come from the receipt's own ScriptInfo and are written after
               // the data groups.
               if (receipt.ScriptInfo != null)
               {
                   dynamic PrintDocument1 = driver;
                   PrintDocument1.ScriptInfo.CaptionInfo = receipt.ScriptInfo.Caption;
                   PrintDocument1.ScriptInfo.PartnerInfo = receipt.ScriptInfo.Partner;
                   PrintDocument1.ScriptInfo.ObjectInfo = receipt.ScriptInfo.Object;
                   PrintDocument1.ScriptInfo.OperatorInfo = receipt.ScriptInfo.Operator;
                   PrintDocument1.ScriptInfo.OwnerInfo = receipt.ScriptInfo.Owner;
                   PrintDocument1.ScriptInfo.CommonInfo = receipt.ScriptInfo.Common;
                   PrintDocument1.ScriptInfo.InvoiceInfo = receipt.ScriptInfo.Invoice;
                   PrintDocument1.ScriptInfo.SDCInfo = receipt.ScriptInfo.SDC;
                   PrintDocument1.ScriptInfo.UTMInfo = receipt.ScriptInfo.UTM;
               }
           }
           catch (Exception ex)
           {
               ErrorHandling.LoggerHandler.LogFileWrite(
                 ErrorHandling.LoggerHandler.CreateErrorMessage(ex, "", "", "", DriverDeviceManager.Thisasm,
                 TestConnection.GetVersion(),
                 DriverDeviceManager.Module), true);
           }
       }
    }
}
