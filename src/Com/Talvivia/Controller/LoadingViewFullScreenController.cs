/*
 * Static relay for a full-screen loading overlay: callers use the two static methods, and
 * whichever view subscribes to the events shows or hides the overlay. With no subscriber, both
 * calls do nothing.
 */
namespace Com.Talvivia.Controller
{
	public class LoadingViewFullScreenController
	{
		public delegate void ShowLoadingScreenInMainViewHandler(string message);
		public delegate void StopLoadingScreenInMainViewHandler();
		
		public static event ShowLoadingScreenInMainViewHandler ShowLoadingScreenInMainView;
		public static event StopLoadingScreenInMainViewHandler StopLoadingScreenInMainView;
		
		public static void ShowLoadingScreenInFullScreen(string message)
		{
			if(ShowLoadingScreenInMainView!=null)
			{
				ShowLoadingScreenInMainView(message);
			}
		}
		
		public static void StopLoadingScreenInFullScreen()
		{
			if(StopLoadingScreenInMainView!=null)
			{
				StopLoadingScreenInMainView();
			}
		}
		
	}
}
