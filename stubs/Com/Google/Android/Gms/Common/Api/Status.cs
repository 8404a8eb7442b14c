// Stand-in for the Android Google Play services Status class: nothing reads it here.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }
}
