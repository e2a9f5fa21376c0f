/*
 * Holds a calendar date as three separate integers without range checks. Month 13 or Day 0 is
 * stored as given, and a new instance reads 0/0/0, which is not a real date.
 */
namespace PluginCore.RPC
{
    public class SimpleDate
    {
     
        private int _Year;
      
        private int _Month;
   
        private int _Day;
        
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
    }
}
