/*
 * Numbers nine validation actions from 0 to 8: status check, password reset, account creation,
 * sign-in, coupon apply and remove, and three card operations.
 */
namespace FennoTia.Common
{
  //---------------------------------------------------------------------------

  public enum ValidationActions
  {
    CheckStatus   = 0,
    ResetPassword = 1,
    CreateAccount = 2,
    SignIn        = 3,
    ApplyCoupon   = 4,
    RemoveCoupon  = 5,
    ViewCard      = 6,
    StoreCard     = 7,
    ChargeCard    = 8
  }

  //---------------------------------------------------------------------------
}
