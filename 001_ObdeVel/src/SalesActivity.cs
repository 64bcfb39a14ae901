using Android.App;
using Android.OS;

namespace ObdeVel
{
    [Activity(Label = "Sale", Theme = "@android:style/Theme.NoTitleBar")]
    public class SalesActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Sales);
        }
    }
}
