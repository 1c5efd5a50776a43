/*
 * Declares a Google API result that reports its status.
 */
namespace Com.Google.Android.Gms.Common.Api {
  public interface Result {
    global::Com.Google.Android.Gms.Common.Api.Status getStatus();
  }
}
