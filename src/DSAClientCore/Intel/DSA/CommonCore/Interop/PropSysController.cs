/*
 * Sets a GUID-typed shell property on a file through the Windows property system, using one shared
 * instance created in the static constructor. SetFilePropertyValue resolves the property's
 * canonical name to a key, opens the file's property store for read-write, wraps the GUID in a
 * PROPVARIANT, sets it and commits. A negative HRESULT at any step, or any exception, is logged
 * and returns false.
 */
using System;
using System.Runtime.InteropServices;
using Intel.DSA.CommonCore.Controllers;
using Intel.DSA.CommonCore.Enums;
using Intel.DSA.CommonCore.Helpers;
using static Intel.DSA.CommonCore.Global;

namespace Intel.DSA.CommonCore.Interop
{
    // Information: https://www.pinvoke.net/default.aspx/propsys.shgetpropertystorefromparsingname

    public class PropSysController : LoggingBaseClass
    {
        /// <summary>
        /// Built once by the static constructor, so GetInstance always returns the same object.
        /// </summary>
        static readonly PropSysController _instance;

        static PropSysController() { _instance = new PropSysController(); }

        public static PropSysController GetInstance()
        {
            return _instance;
        }

        public bool SetFilePropertyValue(string filename, string propertyName, Guid value)
        {
            try
            {
                PropertyKey propertyKey;

                int returnValue = PropSysWrapper.PSGetPropertyKeyFromName(propertyName, out propertyKey);

                if (returnValue < 0)
                {
                    // X8 prints the HRESULT's bits as eight hex digits, so -1 shows as FFFFFFFF.
                    Logging.TraceError($"PSGetPropertyKeyFromName({propertyName}) failed: {returnValue} (0x{returnValue:X8})", GetType());
                    return false;
                }

                Guid iidPropertyStore = typeof(IPropertyStore).GUID;

                returnValue = PropSysWrapper.SHGetPropertyStoreFromParsingName(filename, IntPtr.Zero, GETPROPERTYSTOREFLAGS.GPS_READWRITE, ref iidPropertyStore, out IPropertyStore propertyStore);

                if (returnValue < 0)
                {
                    Logging.TraceError($"SHGetPropertyStoreFromParsingName({filename}) failed: {returnValue} (0x{returnValue:X8})", GetType());
                    return false;
                }

                var prop = new PropVariant();

                // The GUID is passed by reference because the native call takes a pointer to the
                // CLSID.
                PropSysWrapper.InitPropVariantFromCLSID(ref value, prop);

                returnValue = propertyStore.SetValue(ref propertyKey, prop);

                if (returnValue < 0)
                {
                    Logging.TraceError($"propertyStore.SetValue({propertyName}, {value}) failed: {returnValue} (0x{returnValue:X8})", GetType());
                    return false;
                }

                // Without Commit the value set above is not written to the file.
                returnValue = propertyStore.Commit();

                if (returnValue < 0)
                {
                    Logging.TraceError($"propertyStore.Commit failed: {returnValue} (0x{returnValue:X8})", GetType());
                    return false;
                }

                return true;
            }
            catch(Exception ex)
            {
                Logging.TraceError($"SetFilePropertyValue({filename}, {propertyName}, {value}) failed", ex, GetType());
                return false;
            }
        }

    }
}
