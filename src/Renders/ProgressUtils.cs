using System;

namespace LifeStyle.Renders
{
    /// <summary>
    /// Scales the water gauge's design-space sizes (a 1000 × 1000 square) to the canvas, and turns
    /// the water drunk into the gauge's sweep on its 260° arc.
    /// </summary>
    public class ProgressUtils
    {
        const float DesignSize = 1000f;
        const int ArcDegrees = 260;
        int deviceHeight = (int)DesignSize;
        int deviceWidth = (int)DesignSize;

        public void setDevice(int height, int width)
        {
            deviceHeight = height;
            deviceWidth = width;
        }

        public float getFactoredHeight(int value)
        {
            return value * deviceHeight / DesignSize;
        }

        public float getFactoredWidth(int value)
        {
            return value * deviceWidth / DesignSize;
        }

        /// <summary>
        /// The arc's sweep for current out of goal: 0 to 260 degrees, full once the goal is met.
        /// For example 200 of 2100 ml gives 24.
        /// </summary>
        public int getSweepAngle(int goal, int current)
        {
            if (goal <= 0)
                return 0;
            return (int)(Math.Min(current, goal) * (long)ArcDegrees / goal);
        }
    }
}
