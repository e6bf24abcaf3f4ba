/*
 * Handles daily resets and total play time in DataManager. DateChecker compares the stored day
 * with today. On a later day it stores today and resets the daily high score and the daily combo
 * record to 0, and the ad view count to 3.
 */
using System;
using UnityEngine;

public class DateController {

    public void DateChecker()
    {
        // When no date is stored, a fixed past default is used, so the first check on a new
        // install counts as a new day.
        string dateString = DataManager.GetString("CurrentDate", Convert.ToString(new DateTime(2016, 10, 15).Date));

        DateTime resultedDate = Convert.ToDateTime(dateString).Date;
        DateTime todaysDate = DateTime.Now.Date;

        TimeSpan daysCount = todaysDate.Subtract(resultedDate);
        int days = daysCount.Days;
        // Only a later day counts. If the clock is set back, days is negative and nothing is
        // reset.
        if (days > 0)
        {
            dateString = Convert.ToString(todaysDate);
            DataManager.SetString("CurrentDate", dateString);
            DataManager.SetInt("DailyHighScore", 0);
            DataManager.SetInt("DailyHighestComboSurvival", 0);
            DataManager.SetInt("AdViews", 3);
        }
    }

    public void TotalPlayTimeChecker()
    {
        // Adds the seconds since the app started to the stored total.
        DataManager.SetFloat("TotalPlayTime", DataManager.GetFloat("TotalPlayTime", 0) + Time.realtimeSinceStartup);
    }
}
