/*
 * Runs a three-day limited sale. SetStartTime stores a start time once in PlayerPrefs.
 * NeedShowLimitSales reads that time back into startTime and keeps the sale open while both
 * drawings are locked and three days have not passed. GetLeftTime counts down from startTime, and
 * OnPurchaseSuccess grants the bundle and saves.
 */
using UnityEngine;
using System;

public class LimitSalesController
{
	public const string START_TIME_TAG="StartLimitTime";
	
	private int drawingID1;
	private int drawingID2=1;
	
	public DateTime startTime;
	private int bonusCoins=2000;
	private const int SECONDS_HALF_DAY=12*60*60;
	public const int TOTAL_LIMIT_SALES_SECONDS=3*24*60*60;
	
	public int GetLeftTime()
	{
		TimeSpan untilNow=DateTime.Now-startTime;
		
		// Clamped at zero, so a sale past its three days reports 0. startTime must already be set
		// by NeedShowLimitSales or SetStartTime.
		return Mathf.Max(0, TOTAL_LIMIT_SALES_SECONDS-(int)untilNow.TotalSeconds);
	}
	
	public bool NeedShowLimitSales()
	{
		if(GlobalData.drawingArray[drawingID1].isUnlocked==true || GlobalData.drawingArray[drawingID2].isUnlocked==true)
			return false;
		
		if(PlayerPrefs.HasKey(START_TIME_TAG)==false)
			return true;
		
		string timeTemp=PlayerPrefs.GetString(START_TIME_TAG);
		startTime=DateTime.Parse(timeTemp);
		
		return ((DateTime.Now-startTime).TotalSeconds<TOTAL_LIMIT_SALES_SECONDS);
	}
	
	public void OnPurchaseSuccess()
	{
		GlobalData.drawingArray[drawingID1].SetUnlockState(true);
		GlobalData.drawingArray[drawingID2].SetUnlockState(true);
		GlobalData.coins+=bonusCoins;
		GlobalData.isAdFree=true;
		
		// Sends whole 12-hour units left, truncated: 129600 seconds (36 hours) gives 3, and 43199
		// seconds gives 0.
		Platform.FlurryLimitedSalesTime(GetLeftTime()/SECONDS_HALF_DAY);//12小時為單位
		GlobalDataFile.SaveData();
	}
	
	public void SetStartTime()
	{
		if(PlayerPrefs.HasKey(START_TIME_TAG)==false)
		{
			startTime=System.DateTime.Now;
			
			PlayerPrefs.SetString(START_TIME_TAG, startTime.ToString());
		}
	}
}
