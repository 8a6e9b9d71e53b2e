/*
 * Shared enumerations naming product, client, inspection and report fields, and the outcomes of
 * account and purchase validation.
 */
namespace FennoTia.Common
{
    /// <summary>
    /// Numbers are explicit and grouped by range, with gaps such as 105.
    /// </summary>
    public enum Properties { ProductYear=100, ProductManufacturer=101, ProductModel=102, ProductDesignation=103, ProductStyle=104, ClientName=106, ClientPhoneNumber=107, ClientEmailAddress=108, InspectedBy=109, InspectionDate=110, FairMarketValue=120, ReplacementCost=121, OverallRating=122, CoverPage=200, ReportTitle=210, TitleFooter=211, FindingsLeadIn=220, PostFindingsNote=221 };
    /// <summary>
    /// Values run from 0 in declared order, so Error is the default.
    /// </summary>
    public enum ValidationStatuses { Error, InvalidUsername, InvalidPassword, RequiresCreditCard, NotPurchased, Purchased, EmailDispatched, NewAccount, AccountCreated }
} //END FennoTia.Common namespace
