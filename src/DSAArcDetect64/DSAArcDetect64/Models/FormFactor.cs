/*
 * A system counts as mobile exactly when a battery is reported; a failed battery query counts as
 * not mobile.
 */
namespace DSAArcDetect64.Models
{
    public class FormFactor
    {
        public bool IsMobile()
        {
            Battery battery = new Battery();
            if (battery.DoesSystemHaveBattery())
            {
                return true;
            }
            return false;
        }
    }
}
