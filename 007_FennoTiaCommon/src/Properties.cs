/*
 * Maps tile ids to named properties. GetNamingOrder and ProjectExport convert raw tile ids into
 * these members. The numbers are not contiguous, with no members at 105 or 117 to 119.
 */
namespace FennoTia.Common
{
    public enum Properties
    {
        ProductYear = 100,
        ProductManufacturer = 101,
        ProductModel = 102,
        ProductDesignation = 103,
        ProductStyle = 104,

        ClientName = 106,
        ClientPhoneNumber = 107,
        ClientEmailAddress = 108,
        InspectedBy = 109,
        InspectionDate = 110,

        // Offered besides the above by the naming-order lists of the Settings control.
        CompanyName = 111,
        ProjectAddress = 112,
        ProjectCity = 113,
        ProjectState = 114,
        ProjectPostalCode = 115,
        ProjectManager = 116,

        FairMarketValue = 120,
        ReplacementCost = 121,
        OverallRating = 122,
        
        CoverPage = 200,
        ReportTitle = 210,
        TitleFooter = 211,
        FindingsLeadIn = 220,
        PostFindingsNote = 221,
    }
}
