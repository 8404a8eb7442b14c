/*
 * Declares callback contracts: results carrying a Status, and handlers that receive them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Com.Google.Android.Gms.Common.Api {
    public interface Result {
        Status getStatus ();
    }
	public interface ResultCallback <R> where R : Result {
		void onResult (R arg_Result_1);
	}

}
