/*
 * Holds a date and time to the minute as five integers, with no seconds field and no range checks.
 * A new instance reads all zeros. Building a System.DateTime from that, for example new
 * DateTime(0, 0, 0, 0, 0, 0), would throw ArgumentOutOfRangeException, as would Hour 24 or Minute
 * 60. Callers must check ranges before converting.
 */
namespace PluginCore.RPC
{
    public class SimpleDateTime
    {
    
        private int _Year;
      
        private int _Month;
     
        private int _Day;
      
        private int _Hour;
      
        private int _Minute;
 
        public int Year
        {
            get
            {
                return this._Year;
            }
            set
            {
                this._Year = value;
            }
        }
        public int Month
        {
            get
            {
                return this._Month;
            }
            set
            {
                this._Month = value;
            }
        }
        public int Day
        {
            get
            {
                return this._Day;
            }
            set
            {
                this._Day = value;
            }
        }
    
        public int Hour
        {
            get
            {
                return this._Hour;
            }
            set
            {
                this._Hour = value;
            }
        }
     
        public int Minute
        {
            get
            {
                return this._Minute;
            }
            set
            {
                this._Minute = value;
            }
        }
    }
}
