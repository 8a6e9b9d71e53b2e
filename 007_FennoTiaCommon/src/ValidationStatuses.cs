/*
 * Lists status codes 0 to 8. Error is 0, so a default value of this type reads as Error.
 */
namespace FennoTia.Common
{
    public enum ValidationStatuses
    {
        Error = 0,
        InvalidUsername = 1,
        InvalidPassword = 2,
        RequiresCreditCard = 3,
        NotPurchased = 4,
        Purchased = 5,
        EmailDispatched = 6,
        NewAccount = 7,
        AccountCreated = 8
    }
}
