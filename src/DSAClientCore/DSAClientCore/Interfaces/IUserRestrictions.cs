/*
 * Contract for three checks: metered connection, battery saver and low battery.
 */
namespace DSAClientCore.Interfaces
{
	public interface IUserRestrictions
	{
		bool IsMeteredConnection();
		bool IsBatterySaver();
		bool IsLowBattery();
	}
}
