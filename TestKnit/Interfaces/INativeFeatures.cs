/*
 * Contract that supplies the platform's store, review and developer page links.
 */
namespace TestKnit.Interfaces
{
    public interface INativeFeatures
    {
        string GetStoreLink();

        string GetAppReviewLink();

        string GetDeveloperPageLink();
    }
}
