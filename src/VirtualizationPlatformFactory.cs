/*
 * Picks a platform implementation by name, case-insensitively after ToLower, for "vcenter", "xen"
 * or "vmm", each built with an empty task id; any other name returns null, and a null name throws.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System;

    
    class VirtualizationPlatformFactory
    {
        public static IVirtualizationPlatform createVirtualizationPlatformObject(string VirtualizationPlatform)
        {           
            switch (VirtualizationPlatform.ToLower()) 
            {
                case "vcenter":
                    return new vCenterPlatformImpl(Guid.Empty);
                case "xen":
                    return new XenPlatformImpl(Guid.Empty);
                case "vmm":
                    return new VMMPlatformImpl(Guid.Empty);

            }
            // new platforms may be added here
            return null;
        }
    }
}
