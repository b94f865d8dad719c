/*
 * Forwards notification scheduling and cancelling from Unity to static methods of one Java class
 * through Unity's Android bridge, opening a fresh class handle for each call and releasing it when
 * the call returns. In the editor there is no Java side, so each method returns false or an empty
 * array without touching Java.
 */
using UnityEngine;

public class AndroidAlarmNotificationService
{
    private const string SERVICES_CLASS = "com.elravan.LocalNotifications.LocalNotification";

    private static AndroidAlarmNotificationService mInstance = null;

    public AndroidAlarmNotificationService() { }

    /// <summary>
    /// Created on first read and then reused. The public constructor still allows other instances,
    /// and these behave the same because the class holds no state.
    /// </summary>
    public static AndroidAlarmNotificationService Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AndroidAlarmNotificationService();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// The three longs go to Java unchanged. The caller in this document passes a millisecond delay
    /// for timeDelay and 0 for timeInterval and removeDelay.
    /// </summary>
    public bool ScheduleNotification(string id,
                                     string ticker,
                                     string title,
                                     string subTitle,
                                     long timeDelay,
                                     long timeInterval,
                                     long removeDelay)
    {
		bool result;

		// The editor skips the Java call and reports false, the same value a failed schedule would
		// give.
		if(!Application.isEditor)
		{
			using (var cls = new AndroidJavaClass(SERVICES_CLASS))
			{
				result = cls.CallStatic<bool>("ScheduleNotification", id, ticker, title, subTitle, timeDelay, timeInterval, removeDelay);
			}
		}
		else
			return false;
		
		return result;
    }

    public bool CancelAlarm(string notificationId)
    {
		bool result;
		
		if(!Application.isEditor)
		{
	        using (var cls = new AndroidJavaClass(SERVICES_CLASS))
	        {
	            result = cls.CallStatic<bool>("CancelAlarm", notificationId);
	        }
		}
		else
			return false;
		
		return result;
    }

    public bool CancelAllAlarms()
    {
		bool result;
	
		if(!Application.isEditor)
		{
	        using (var cls = new AndroidJavaClass(SERVICES_CLASS))
	        {
	            result = cls.CallStatic<bool>("CancelAllAlarms");
	        }
		}
		else
			return false;
		
		return result;
    }
	
    /// <summary>
    /// The editor gets an empty array rather than null. On a device the array comes from whatever
    /// the Java method returns.
    /// </summary>
    public string[] GetActiveNotifications()
    {
		string[] result;

		if(!Application.isEditor)
		{
	        using (var cls = new AndroidJavaClass(SERVICES_CLASS))
	        {
	            result = cls.CallStatic<string[]>("GetActiveNotifications");
	        }
		}
		else
			return new string[0];
		
		return result;
    }
	
	public void ClearOutdatedNotifications()
	{
	}
}
