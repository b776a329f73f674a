# Stand-in for the manifest of System Center VMM's PowerShell module (virtualmachinemanager).
@{
    ModuleVersion      = '1.0'
    RootModule         = 'VirtualMachineManager.psm1'
    RequiredAssemblies = @('Microsoft.SystemCenter.VirtualMachineManager.dll')
    Description        = 'Stand-in for the PowerShell module of System Center Virtual Machine Manager: the VMM cmdlets that OVF Tool uses, working on a local store.'
    FunctionsToExport  = @(
        'Get-SCVMMServer'
        'Get-SCLibraryServer'
        'Get-SCVirtualMachine'
        'Get-SCLogicalNetwork'
        'Get-SCUserRole'
        'Get-SCISO'
        'Get-SCVirtualFloppyDisk'
        'Import-SCLibraryPhysicalResource'
        'New-SCVirtualScsiAdapter'
        'New-SCVirtualDiskDrive'
        'New-SCVirtualDVDDrive'
        'New-SCVirtualNetworkAdapter'
        'Set-SCVirtualCOMPort'
        'Set-SCVirtualFloppyDrive'
        'New-SCVirtualMachine'
    )
    CmdletsToExport    = @()
    VariablesToExport  = @()
    AliasesToExport    = @()
}
