// Stands in for Google Play services' Com.Google.Android.Gms.Common.Api.Status (the Android binding), which the
// in-tree Result interface returns.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
