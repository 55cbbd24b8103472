using System.Collections.Generic;

namespace BusMapProject.BUS.DataTransferObject
{
    public class cSinglePoint
    {
        public float X { get; set; }
        public float Y { get; set; }
        public int pID { get; set; } //de liet ke cac diem
        public int LineID { get; set; } //de nhom cac diem thanh mot tuyen
        public int order { get; set; } //thu tu cua cac diem trong tuyen

        public cSinglePoint() { }
        public cSinglePoint(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
    /// <summary>
    /// x and y are parallel lists: index i of each forms one point. addPoint and reset keep their
    /// lengths equal.
    /// </summary>
    public class cPoint
    {
        public List<float> x = new List<float>();
        public List<float> y = new List<float>();
        public cPoint() { }
        public void addPoint(float X, float Y)
        {
            x.Add(X);
            y.Add(Y);
        }
        /// <summary>
        /// Only X and Y are copied. pID, LineID and order are dropped.
        /// </summary>
        public void addPoint(cSinglePoint c)
        {
            x.Add(c.X);
            y.Add(c.Y);
        }
        public void reset()
        {
            x.Clear();
            y.Clear();
        }
    }
}
