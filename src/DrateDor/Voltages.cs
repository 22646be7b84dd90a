/*
 * Converts four raw readings into scaled floats, one linear formula per list index 0 to 3; fewer
 * than four entries throw on access.
 */
using System.Collections.Generic;

namespace DrateDor
{
    class Voltages
    {
        List<float> data = new List<float>();

        public Voltages(List<float> voltages)
        {
            data = voltages;
        }

        public float getVN12()
        {
            // Only this formula adds an offset.
            return 0.0252890f * data[0] - 15.2486990f;
        }

        public float getV12()
        {
            return data[1] / 83.7f;
        }

        public float getV5()
        {
            return data[2] / 198.4f;
        }

        public float getV33()
        {
            return data[3] / 310f;
        }
    }
}
