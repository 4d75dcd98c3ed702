/*
 * Declares one enum whose member names serve as analytics event identifiers, covering error
 * reports, page visits, rating pop-up answers, purchase outcomes and menu link clicks.
 */
namespace TestKnit
{
    /// <summary>
    /// Event names sent to Firebase analytics; renaming a member changes the logged event name.
    /// </summary>
    public enum FirebaseEvents
    {
        /// <summary>
        /// No member has an explicit value, so each takes its declaration position starting at
        /// zero; inserting or reordering members shifts the numbers of every later member.
        /// </summary>
        Error_DisplayProjectList,

        Error_DisplayProjectList2,

        Error_DisplaySubProjectList,

        Error_Operation,

        Error_RowCountAppearing1,

        Error_RowCountAppearing2,
        Error_GettingMainRowCountStat,

        Error_UpdatingMainRowCountStat,

        Error_LoadDataOnRowStatsPage,

        Error_GettingUserLocation,

        VisitingShopListingPage,

        Error_LoadingShopListing2,

        ShopItemClicked,

        UniqueUserVisitShopListingPage,

        NoShopForLocation2,

        RattingPopUp_Ignore,

        RattingPopUp_No,

        RattingPopUp_Yes,

        UserSawBuyPopUp,

        BuyButtonInPopUpClicked,

        UserBoughtApp,

        ProductRestoredSuccess,

        NoProductToRestore,

        PurchaseFailedOrCanceled,

        InAppBillingException,

        ErrorReturningIsUserPremium,

        MenuLinkMoreAppClicked,

        MenuLinkShareAppClicked,

        MenuLinkRateAppClicked,

        MenuLinkInstaClicked,
        Error_OnDisappearingRowCount,

        InAppBillingPremium,

        /// <summary>
        /// Adding new events after this one keeps the existing numeric values unchanged.
        /// </summary>
        InAppBillingNonPremium
    }
}
