using System;
using System.Collections.Generic;

namespace LifeStyle.Models
{
    /// <summary>
    /// The water reminder's day: wake-up and sleeping times and the minutes between reminders.
    /// </summary>
    public class WaterSettingModel
    {
        public DateTime WakeUpTime { get; set; }
        public DateTime SleepingTime { get; set; }
        public int Duration { get; set; }
        public string UserId { get; set; }
    }

    public class WaterSettingModelVM
    {
        public bool isSucess { get; set; }
        public WaterSettingModel data { get; set; }
    }

    /// <summary>
    /// A reminder time of the day (SleepingTime) or, sent to the server, a day's running total of
    /// water drunk.
    /// </summary>
    public class WaterListDurations
    {
        public DateTime SleepingTime { get; set; }
        public string StringSleepingTime { get; set; }
        public string ArabicText { get; set; }
        public string EnglishText { get; set; }
        public DateTime DrinkDate { get; set; }
        public int TotalWaterQuantityDrink { get; set; }
        public string UserId { get; set; }
    }

    public class WaterListDurationsVM
    {
        public List<WaterListDurations> data { get; set; }
    }

    /// <summary>
    /// A glass drunk today, listed on the daily report.
    /// </summary>
    public class AllDailyTimesDrink
    {
        public DateTime Date { get; set; }
        public string StringDate { get; set; }
    }

    /// <summary>
    /// Asks for one day's records of a user.
    /// </summary>
    public class GetDailyWaterDrink
    {
        public string UserId { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int year { get; set; }
    }

    public class GetDailyWaterDrinkVM
    {
        public int data { get; set; }
    }

    /// <summary>
    /// Asks for one month's records of a user.
    /// </summary>
    public class GetUserListRecord
    {
        public string UserId { get; set; }
        public int Month { get; set; }
        public int year { get; set; }
    }
}
