/*
 * Base class for the SQLite data classes. It resolves the analytics service once, at construction,
 * and offers a sub-project lookup by Id that subclasses can override.
 */
using System;
using TestKnit.Interfaces;
using TestKnit.Models;
using Xamarin.Forms;

namespace TestKnit.Classes
{
    public class KnitSuperApi
    {
        public readonly IFirebaseAnalyticsService _firebaseService;

        public KnitSuperApi() 
        {
            _firebaseService = DependencyService.Get<IFirebaseAnalyticsService>();
        }

        /// <summary>
        /// Opens its own connection and creates the table if it is missing. Returns null both when
        /// no row matches and after an error has been logged.
        /// </summary>
        public virtual KnitSubProject GetSubProjectById(int subProjectId){
            try
            {
                using (var conn = new SQLite.SQLiteConnection(App._ddbLocation, true))
                {
                    conn.CreateTable<KnitSubProject>();
                    return conn.Table<KnitSubProject>().Where(x => x.Id == subProjectId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                _firebaseService?.LogEvent(FirebaseEvents.Error_Operation, "GetSubProjectById " + ex.Message);
                return null; 
            }
        }
    }
}
