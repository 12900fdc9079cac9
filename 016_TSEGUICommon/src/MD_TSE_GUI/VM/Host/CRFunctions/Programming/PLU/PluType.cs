/*
 * Lists the four kinds of PLU entry: PLU, Coupon, Deposit and AgencyPLU.
 */
namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.PLU
{
  public enum PluType
  {
    PLU,
    Coupon,
    Deposit,
    AgencyPLU
  }
}
