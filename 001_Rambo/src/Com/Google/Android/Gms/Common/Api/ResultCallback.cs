/*
 * Callback interface that receives a result of type R, constrained to Result implementations.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface ResultCallback<R>
    where R : Result
    {
        void onResult(R result);
    }
}
