// Stand-in for Unity's ad service (UnityEngine.Advertisements): it shows nothing and logs each ad.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>True unless a test sets it false.</summary>
		public static bool ready = true;

		public static bool IsReady() { return ready; }

		public static void Show() { Host.Log("ad shown"); }
	}
}
