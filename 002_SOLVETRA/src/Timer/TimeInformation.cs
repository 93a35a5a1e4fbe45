/*
 * Pairs a name with a DateTime in a mutable holder. Both values are set in the constructor and can
 * be replaced through the properties.
 */
using System;




namespace SOLVETRA.Timer
{
    public class TimeInformation
    {
        public TimeInformation(string name, DateTime time)
        {
            this.name = name;
            this.time = time;
        }

        public string Name 
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public DateTime Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }

        string name;
        DateTime time;


    }
}
