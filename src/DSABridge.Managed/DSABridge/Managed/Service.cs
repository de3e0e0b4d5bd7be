/*
 * Reports whether a Windows service named DSAService exists and is running; reading Status throws
 * when the service is absent, so the catch leaves both flags false.
 */
using System.ServiceProcess;

namespace DSABridge.Managed
{
	public class Service
	{
	    public void GetServiceStatus(out bool isInstalled, out bool isRunning)
	    {
	        isInstalled = false;
	        isRunning = false;

	        try
	        {
	            ServiceController serviceController = new ServiceController("DSAService");
	            ServiceControllerStatus currentStatus = serviceController.Status;
	            if (currentStatus == ServiceControllerStatus.Running)
	            {
	                isRunning = true;
	            }

	            isInstalled = true;
	        }
	        catch { }
	    }
	}
}
