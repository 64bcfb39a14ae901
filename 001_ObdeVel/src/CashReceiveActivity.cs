using Android.App;
using Android.OS;

namespace ObdeVel
{
    [Activity(Label = "Cash Receive", Theme = "@android:style/Theme.NoTitleBar")]
    public class CashReceiveActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CashReceive);
        }
    }
}
