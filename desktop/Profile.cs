/*
 * One stored profile, as the Profiles table holds it: weight in pounds, height in feet and inches.
 */
namespace Lifestyle
{
    public class Profile
    {
        public string Name { get; }
        public double Weight { get; }
        public long HeightFt { get; }
        public long HeightIn { get; }
        public long Age { get; }
        public string Gender { get; }

        public Profile(string name, double weight, long heightFt, long heightIn, long age, string gender)
        {
            Name = name;
            Weight = weight;
            HeightFt = heightFt;
            HeightIn = heightIn;
            Age = age;
            Gender = gender;
        }

        //Weight in kilograms (1 lb = 0.45359237 kg)
        public double WeightKg
        {
            get { return Weight * 0.45359237; }
        }

        //Height in centimetres (1 ft = 12 in, 1 in = 2.54 cm)
        public double HeightCm
        {
            get { return (HeightFt * 12 + HeightIn) * 2.54; }
        }

        //The main screen stores and reads "Male" or "Female"
        public bool IsMale
        {
            get { return Gender == "Male"; }
        }
    }
}
