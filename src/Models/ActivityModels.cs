/*
 * Data shapes for logged activities. GenericModel holds one entry, with its calories and minutes
 * kept as display text. TotalCaloriesVM wraps a list of those entries under data.
 * GenericChartModel pairs a day with its calorie total.
 */
using System;
using System.Collections.Generic;

namespace LifeStyle.Models
{
    /// <summary>
    /// One logged activity: its calories ("174.3 Calories"), minutes ("30 Minutes"), day and icon.
    /// </summary>
    public class GenericModel
    {
        public string UserId { get; set; }
        public string Date { get; set; }
        /// <summary>
        /// The day as a DateTime, beside the Date text.
        /// </summary>
        public DateTime Date1 { get; set; }
        public string Minutes { get; set; }
        public string Image { get; set; }
        public string TotalCalories { get; set; }
        public string TotalCaloriesAr { get; set; }
        /// <summary>
        /// Calories as a number, unlike the text forms in TotalCalories and TotalCaloriesAr.
        /// </summary>
        public double AllTotalCalories { get; set; }
    }

    public class TotalCaloriesVM
    {
        public List<GenericModel> data { get; set; }
    }

    public class GenericChartModel
    {
        public DateTime Date { get; set; }
        public double TotalCaloriesInAllDay { get; set; }
    }

    public class WalkModel { }
    public class RunningModel { }
    public class RideBikeModel { }
    public class PoolModel { }
    public class MorningExcerciseModel { }
    public class EscouatModel { }
    public class BodyLiftingModel { }
}
