/*
 * Declares a contract whose implementers report their outcome through a single getStatus call that
 * returns a Status.
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Status getStatus ();
	}
}
