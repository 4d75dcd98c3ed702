/*
 * Error record posted to the PurchaseErrors node by SendPurchaseError, holding exception fields as
 * strings plus a numeric error code.
 */
namespace TestKnit.Models
{
    public class PurchaseExceptionDetails
    {
        public int ErrorCode { get; set; }

        public string? Message { get; set; }

        public string? TargetSiteName { get; set; }

        public string? Source { get; set; }

        public string? InnerException { get; set; }

        public string? PurchaseError { get; set; }//Is it restoring or purchasing!

        public string? HelpLink { get; set; }
    }
}
