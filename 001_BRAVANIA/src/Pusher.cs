using UnityEngine;
using System;

public class Pusher : MonoBehaviour
{
	public static Pusher Instance { get; private set; }
	
#if UNITY_ANDROID && !UNITY_EDITOR
	private AndroidJavaObject _javaPusher;
	
	private AndroidJavaObject JavaPusher{
		get{
			if(null == _javaPusher)
			{
				try
				{
					using(AndroidJavaClass jc = new AndroidJavaClass("com.melvotix.SDMobile.Notificator"))
					{
						_javaPusher = jc.CallStatic<AndroidJavaObject>("getInstance");
					}
				}
				catch(Exception)
				{
					_javaPusher = null;
				}
			}
			
			return _javaPusher;
		}
	}
#endif
	
	public void Awake()
	{
		Instance = this;
	}
	
	//创建按指定时间的本地通知
	/*
	 * message: 推送消息
	 * dayOffset: 现在开始的第几天
	 * hour: 推送小时 24小时制
	 * minute: 推送分钟
	 * repeated:是否重复推送
	*/
    public void AddLocalNotification(string message, int dayOffset, int hour, int minute, bool repeated)
	{
        DateTime dt = DateTime.Now;
        dt = dt.AddDays(dayOffset);
		AddLocalNotification(message, dt.Year, dt.Month, dt.Day, hour, minute, repeated);
    }
	
	/*
	 * message: 推送消息
	 * minuteOffset: 现在开始的第几分钟
	*/
	public void AddLocalNotification(string message, int minuteOffset)
	{
        DateTime dt = DateTime.Now;
        dt = dt.AddMinutes(minuteOffset);
        AddLocalNotification(message, dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, false);
    }

	/*
	 * message: 推送消息
	 * year: 推送年
	 * month: 推送月
	 * day: 推送日
	 * hour: 推送小时 24小时制
	 * minute: 推送分钟
	 * repeated:是否重复推送 true/false
	*/
    private void AddLocalNotification(string message, int year, int month, int day, int hour, int minute, bool repeated) 
	{
#if UNITY_ANDROID && !UNITY_EDITOR
        if(null != JavaPusher)
		{
            var local = new DateTime(year, month, day, hour, minute, 0);
			JavaPusher.Call("StartNotification",message, local.Ticks, repeated?1:0);
		}
#endif
    }
	
	/*
	 * message: 推送消息
	 * date: 推送基准时间
	 * repeated:是否重复推送 true/false
	*/
    public void AddLocalNotification(string message, DateTime date, bool repeated)
	{
#if UNITY_ANDROID && !UNITY_EDITOR
        if(null != JavaPusher)
		{
			JavaPusher.Call("StartNotification",message, date.Ticks, repeated?1:0);
		}
#endif
    }
	
	//清理已经创建的本地通知
    public void ClearLocalNotifications()
	{
#if UNITY_ANDROID && !UNITY_EDITOR
        if(null != JavaPusher)
		{
			JavaPusher.Call("CancelNotification");
		}
#endif
    }
}
