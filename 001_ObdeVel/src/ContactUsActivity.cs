/*
 * Shows the ContactUs layout and nothing else.
 */
using Android.App;
using Android.OS;

namespace ObdeVel
{
    [Activity(Label = "Contact Us", Theme = "@android:style/Theme.NoTitleBar")]
    public class ContactUsActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ContactUs);
        }
    }
}
