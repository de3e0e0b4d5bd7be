/*
 * Asks the native battery query whether the system has a battery. Any exception from that query is
 * swallowed and reported as no battery.
 */
namespace DSAArcDetect64.Models
{
    public class Battery
    {
        protected DSACoreInterop.Battery BatteryInterop { get; set; }

        public Battery()
        {
            BatteryInterop = new DSACoreInterop.Battery();
        }

        public bool DoesSystemHaveBattery()
        {
            try
            {
                return BatteryInterop.DoesSystemHaveBattery();
            }
            catch
            {
                // empty by design
            }
            return false;
        }
    }
}
