/*
 * Contract for sending purchase errors and error logs as asynchronous tasks.
 */
using System.Threading.Tasks;
using TestKnit.Models;

namespace TestKnit.Interfaces
{
    public interface IFirebaseDdbUpdate
    {
        Task SendPurchaseError(PurchaseExceptionDetails pexDetails);

        Task SendErrorLog(ErrorLogForDdb errorLog);
    }
}
