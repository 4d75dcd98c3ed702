using Firebase.Database;
using Firebase.Database.Query;
using System.Threading.Tasks;
using TestKnit.Interfaces;
using TestKnit.Models;

namespace TestKnit.Classes
{
    /// <summary>
    /// Support class to take care of sending data to your firebase Database (DDB).
    /// It must be properly defined with your FirebaseDdb address.
    /// Also in your FirebaseDdb backend:
    /// Rules must be configured and match the object types defined hereby, or errors will be encountered when attempting to write or read the database.
    /// </summary>
    public class FirebaseDdbUpdate : IFirebaseDdbUpdate
    {
        /// <summary>
        /// Sends purchase error information to FirebaseDdb
        /// </summary>
        public async Task SendPurchaseError(PurchaseExceptionDetails pexDetails)
        {
            try
            {
                // A new client is built on every call from Constants.FirebaseDdb.
                var firebase = new FirebaseClient(Constants.FirebaseDdb);
                //add object to DDB
                await firebase.Child("PurchaseErrors").PostAsync(pexDetails, true);
            }
            catch { }

        }
        /// <summary>
        /// Sends error log information to FirebaseDdb
        /// </summary>
        public async Task SendErrorLog(ErrorLogForDdb errorLog)
        {
            try
            {
                var firebase = new FirebaseClient(Constants.FirebaseDdb);
                // Posts under ErrorLogs; the backend rules must accept this object shape or the
                // write fails silently here.
                await firebase.Child("ErrorLogs").PostAsync(errorLog, true);
            }
            catch { }
        }
    }
}
