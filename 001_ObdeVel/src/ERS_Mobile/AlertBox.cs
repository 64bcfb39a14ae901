using Android.App;
using Android.Content;

namespace ERS_Mobile.Component
{
    public static class AlertBox
    {
        /// <summary>
        /// A message dialog with an OK button that only closes it.
        /// </summary>
        public static void Show( Context context, string title, string message )
        {
            new AlertDialog.Builder( context ).SetTitle( title ).SetMessage( message ).SetPositiveButton( "OK", ( s, e ) => { } ).Show();
        }
    }
}
