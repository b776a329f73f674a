# Stand-in for VMM's cmdlets. Each one has only the parameters that OVF Tool's scripts (and a user making
# the import's library server object) use. The data lives in the stand-in's store (VmmStore), read at each
# call and saved after each change; the parts of a VM wait in a job group until New-SCVirtualMachine.
using namespace Microsoft.VirtualManager.Remoting
using namespace Microsoft.VirtualManager.Engine.ImageLibrary

# The disk or DVD drive that sits at a bus type/bus/LUN of a VM, if any (not exported).
function Find-Drive($VM, $BusType, $Bus, $Lun) {
    @($VM.VirtualDiskDrives) + @($VM.VirtualDVDDrives) | Where-Object { $_.BusType -eq $BusType -and $_.Bus -eq $Bus -and $_.Lun -eq $Lun }
}

function Get-SCVMMServer {
    [CmdletBinding()]
    param([Parameter(Mandatory)][string]$ComputerName)
    [Microsoft.SystemCenter.VirtualMachineManager.Remoting.ServerConnection]@{ FQDN = $ComputerName }
}

function Get-SCLibraryServer {
    [CmdletBinding()]
    param([Parameter(Mandatory)][string]$ComputerName)
    [LibraryServer]@{ FQDN = $ComputerName }
}

function Get-SCVirtualMachine {
    [CmdletBinding()]
    param([string]$Name)
    $items = [Microsoft.VirtualManager.Engine.VmmStore]::Load().VMs
    if ($PSBoundParameters.ContainsKey('Name')) { $items.Where({ $_.Name -eq $Name }) } else { $items }
}

function Get-SCLogicalNetwork {
    [CmdletBinding()]
    param([string]$Name)
    $items = [Microsoft.VirtualManager.Engine.VmmStore]::Load().LogicalNetworks
    if ($PSBoundParameters.ContainsKey('Name')) { $items.Where({ $_.Name -eq $Name }) } else { $items }
}

function Get-SCUserRole {
    [CmdletBinding()]
    param([string]$Name)
    $items = [Microsoft.VirtualManager.Engine.VmmStore]::Load().UserRoles
    if ($PSBoundParameters.ContainsKey('Name')) { $items.Where({ $_.Name -eq $Name }) } else { $items }
}

function Get-SCISO {
    [CmdletBinding()]
    param([Parameter(Mandatory)][string]$Name)
    $isos = [Microsoft.VirtualManager.Engine.VmmStore]::Load().LibraryObjects.Where({ $_.ObjectType -eq 'ISO' -and $_.Name -eq $Name })
    if ($isos.Count -eq 0) {
        Write-Error -Message "No ISO named '$Name' was found in the library." -RecommendedAction 'Import the ISO with Import-SCLibraryPhysicalResource, or check its name.'
        return
    }
    $isos
}

function Get-SCVirtualFloppyDisk {
    [CmdletBinding()]
    param([Parameter(Mandatory)][guid]$ID)
    $vfd = [Microsoft.VirtualManager.Engine.VmmStore]::Load().FindLibraryObject($ID, 'VFD')
    if ($null -eq $vfd) {
        Write-Error -Message "No virtual floppy disk with ID $ID was found in the library." -RecommendedAction 'Import the virtual floppy disk with Import-SCLibraryPhysicalResource, or check its ID.'
        return
    }
    $vfd
}

function Import-SCLibraryPhysicalResource {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][string]$SourcePath,
        [Parameter(Mandatory)][string]$SharePath,
        [switch]$AllowUnencryptedTransfer,  # no effect: the stand-in has no encryption to skip
        [switch]$Overwrite
    )
    $source = (Resolve-Path -LiteralPath $SourcePath -ErrorAction Ignore).ProviderPath
    if (-not $source -or -not (Test-Path -LiteralPath $source -PathType Leaf)) {
        Write-Error -Message "The file '$SourcePath' was not found." -RecommendedAction 'Check the source path and try again.'
        return
    }
    $share = (Resolve-Path -LiteralPath $SharePath -ErrorAction Ignore).ProviderPath
    if (-not $share -or -not (Test-Path -LiteralPath $share -PathType Container)) {
        Write-Error -Message "The library share '$SharePath' was not found." -RecommendedAction 'Check the library share path and try again.'
        return
    }
    $fileName = [System.IO.Path]::GetFileName($source)
    $destination = [System.IO.Path]::Combine($share, $fileName)
    $obj = switch ([System.IO.Path]::GetExtension($fileName).ToLowerInvariant()) {
        '.vhd'  { [StandaloneVirtualHardDisk]@{ ObjectType = 'VHD'; VHDFormatType = 'VHD' } }
        '.vhdx' { [StandaloneVirtualHardDisk]@{ ObjectType = 'VHD'; VHDFormatType = 'VHDX' } }
        '.iso'  { [ISO]@{ ObjectType = 'ISO' } }
        '.vfd'  { [VFD]@{ ObjectType = 'VFD' } }
    }
    if ($null -eq $obj) {
        Write-Error -Message "The file '$fileName' is not a library resource of a known kind." -RecommendedAction 'Import a .vhd, .vhdx, .iso or .vfd file.'
        return
    }
    if ((Test-Path -LiteralPath $destination) -and -not $Overwrite) {
        Write-Error -Message "The file '$fileName' already exists in the library share '$share'." -RecommendedAction 'Use -Overwrite to replace the file in the library share.'
        return
    }
    if ($destination -ne $source) { Copy-Item -LiteralPath $source -Destination $destination -Force }
    $obj.Name = $fileName
    $obj.Size = (Get-Item -LiteralPath $destination).Length
    $obj.Location = $destination
    $store = [Microsoft.VirtualManager.Engine.VmmStore]::Load()
    $index = $store.LibraryObjects.FindIndex({ param($o) $o.Location -eq $destination })
    if ($index -ge 0) {
        $obj.ID = $store.LibraryObjects[$index].ID
        $store.LibraryObjects[$index] = $obj
    } else {
        $obj.ID = [guid]::NewGuid()
        $store.LibraryObjects.Add($obj)
    }
    $store.Save()
    $obj
}

function New-SCVirtualScsiAdapter {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [Parameter(Mandatory)][byte]$AdapterID,
        [Parameter(Mandatory)][bool]$ShareVirtualScsiAdapter,
        [VMSCSIControllerType]$ScsiControllerType = 'DefaultTypeNoType'
    )
    $vm = [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup)
    $max = [Microsoft.VirtualManager.Utils.CommonLimits]::Instance.MaxSCSIAdapters
    if ($vm.VirtualSCSIAdapters.Count -ge $max) {
        Write-Error -Message "The virtual machine already has $max SCSI adapters." -RecommendedAction "Use at most $max SCSI adapters."
        return
    }
    $vm.VirtualSCSIAdapters.Add([VirtualSCSIAdapter]@{
        Bus = $vm.VirtualSCSIAdapters.Count; ScsiID = $AdapterID; Shared = $ShareVirtualScsiAdapter; ScsiControllerType = $ScsiControllerType
    })
}

function New-SCVirtualDiskDrive {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [switch]$IDE,
        [switch]$SCSI,
        [Parameter(Mandatory)][byte]$Bus,
        [Parameter(Mandatory)][byte]$LUN,
        [Parameter(Mandatory)][StandaloneVirtualHardDisk]$VirtualHardDisk,
        [Parameter(Mandatory)][VolumeType]$VolumeType
    )
    $vm = [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup)
    if ($IDE -eq $SCSI) {
        Write-Error -Message 'Specify exactly one of -IDE and -SCSI.' -RecommendedAction 'Use either -IDE or -SCSI.'
        return
    }
    $busType = if ($IDE) { [Microsoft.VirtualManager.DB.VHDBusType]::IDE } else { [Microsoft.VirtualManager.DB.VHDBusType]::SCSI }
    if ($SCSI -and -not $vm.VirtualSCSIAdapters.Where({ $_.Bus -eq $Bus })) {
        Write-Error -Message "The virtual machine has no SCSI adapter on bus $Bus." -RecommendedAction 'Add the SCSI adapter with New-SCVirtualScsiAdapter first.'
        return
    }
    if (Find-Drive $vm $busType $Bus $LUN) {
        Write-Error -Message "A drive already sits at $busType bus $Bus, LUN $LUN." -RecommendedAction 'Choose a free bus and LUN.'
        return
    }
    $vm.VirtualDiskDrives.Add([VirtualDiskDrive]@{
        BusType = $busType; Bus = $Bus; Lun = $LUN; VirtualHardDisk = $VirtualHardDisk; VolumeType = $VolumeType
    })
}

function New-SCVirtualDVDDrive {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [Parameter(Mandatory)][byte]$Bus,
        [Parameter(Mandatory)][byte]$LUN,
        [ISO]$ISO
    )
    $vm = [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup)
    if (Find-Drive $vm 'IDE' $Bus $LUN) {
        Write-Error -Message "A drive already sits at IDE bus $Bus, LUN $LUN." -RecommendedAction 'Choose a free bus and LUN.'
        return
    }
    $vm.VirtualDVDDrives.Add([VirtualDVDDrive]@{
        ID = [guid]::NewGuid(); Name = 'DVD Drive'; BusType = 'IDE'; Bus = $Bus; Lun = $LUN; ISO = $ISO
    })
}

function New-SCVirtualNetworkAdapter {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [Parameter(Mandatory)][EthernetAddressType]$MACAddressType,
        [string]$MACAddress,
        [NICType]$VirtualNetworkAdapterType = 'Synthetic',
        [Parameter(Mandatory)][EthernetAddressType]$IPv4AddressType,
        [Parameter(Mandatory)][EthernetAddressType]$IPv6AddressType,
        [bool]$EnableMACAddressSpoofing,
        [LogicalNetwork]$LogicalNetwork
    )
    $vm = [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup)
    if ($MACAddressType -eq 'Static' -and -not $MACAddress) {
        Write-Error -Message 'A static MAC address type needs a MAC address.' -RecommendedAction 'Give -MACAddress, or use -MACAddressType Dynamic.'
        return
    }
    $vm.VirtualNetworkAdapters.Add([VirtualNetworkAdapter]@{
        ID = [guid]::NewGuid(); EthernetAddressType = $MACAddressType; MACAddress = $MACAddress
        VirtualNetworkAdapterType = $VirtualNetworkAdapterType; IPv4AddressType = $IPv4AddressType; IPv6AddressType = $IPv6AddressType
        MACAddressesSpoofingEnabled = $EnableMACAddressSpoofing; LogicalNetwork = $LogicalNetwork
    })
}

function Set-SCVirtualCOMPort {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [Parameter(Mandatory)][int]$GuestPort,
        [string]$NamedPipe,
        [string]$TextFile,
        [switch]$NoAttach
    )
    $vm = [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup)
    if ($GuestPort -lt 1 -or $GuestPort -gt [Microsoft.VirtualManager.Utils.CommonLimits]::Instance.MaxCOMPorts) {
        Write-Error -Message "COM port $GuestPort does not exist." -RecommendedAction 'Use -GuestPort 1 or 2.'
        return
    }
    if (@('NamedPipe', 'TextFile', 'NoAttach').Where({ $PSBoundParameters.ContainsKey($_) }).Count -gt 1) {
        Write-Error -Message 'Specify only one of -NamedPipe, -TextFile and -NoAttach.' -RecommendedAction 'Use one of -NamedPipe, -TextFile or -NoAttach.'
        return
    }
    $port = [VirtualCOMPort]@{ PortNumber = $GuestPort }
    if (-not $NoAttach) { $port.NamedPipe = $NamedPipe; $port.TextFile = $TextFile }
    $index = $vm.VirtualCOMPorts.FindIndex({ param($p) $p.PortNumber -eq $GuestPort })
    if ($index -ge 0) { $vm.VirtualCOMPorts[$index] = $port } else { $vm.VirtualCOMPorts.Add($port) }
}

function Set-SCVirtualFloppyDrive {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [Parameter(Mandatory)][VFD]$VirtualFloppyDisk
    )
    [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup).VirtualFloppyDrive.VirtualFloppyDisk = $VirtualFloppyDisk
}

function New-SCVirtualMachine {
    [CmdletBinding()]
    param(
        [Parameter(Mandatory)][guid]$JobGroup,
        [Parameter(Mandatory)][string]$Name,
        [Parameter(Mandatory)][Microsoft.SystemCenter.VirtualMachineManager.Remoting.ServerConnection]$VMMServer,
        [Parameter(Mandatory)][byte]$CPUCount,
        [uint32]$CPUReserve,
        [uint32]$CPUMaximumPercent,
        [int]$CPURelativeWeight,
        [int]$CPUExpectedUtilizationPercent,
        [Parameter(Mandatory)][bool]$LimitCPUForMigration,
        [Parameter(Mandatory)][bool]$LimitCPUFunctionality,
        [Parameter(Mandatory)][int]$MemoryMB,
        [Parameter(Mandatory)][bool]$DynamicMemoryEnabled,
        [int]$DynamicMemoryMaximumMB,
        [int]$DynamicMemoryBufferPercentage,
        [int]$MemoryWeight,
        [Parameter(Mandatory)][bool]$VirtualVideoAdapterEnabled,
        [int]$MonitorMaximumCount,
        [string]$MonitorResolutionMaximum,
        [Parameter(Mandatory)][bool]$HighlyAvailable,
        [Parameter(Mandatory)][bool]$NumLock,
        [BootDevice[]]$BootOrder,
        [int]$DiskIO,
        [int]$NetworkUtilization,
        [string]$Description,
        [string]$CostCenter,
        [string]$Tag,
        [int]$QuotaPoint
    )
    $store = [Microsoft.VirtualManager.Engine.VmmStore]::Load()
    if ($store.VMs.Where({ $_.Name -eq $Name })) {
        [Microsoft.VirtualManager.Engine.VmmStore]::EndJobGroup($JobGroup)
        Write-Error -Message "A virtual machine named '$Name' already exists." -RecommendedAction 'Choose another name for the virtual machine.'
        return
    }
    # Parameter name -> VM property; only the parameters given change the VM.
    $properties = @{
        Name = 'Name'; CPUCount = 'CPUCount'; CPUReserve = 'CPUReserve'; CPUMaximumPercent = 'CPUMax'
        CPURelativeWeight = 'CPURelativeWeight'; CPUExpectedUtilizationPercent = 'ExpectedCPUUtilization'
        LimitCPUForMigration = 'LimitCPUForMigration'; LimitCPUFunctionality = 'LimitCPUFunctionality'; MemoryMB = 'Memory'
        DynamicMemoryEnabled = 'DynamicMemoryEnabled'; DynamicMemoryMaximumMB = 'DynamicMemoryMaximumMB'
        DynamicMemoryBufferPercentage = 'MemoryAvailablePercentage'; MemoryWeight = 'MemoryWeight'
        VirtualVideoAdapterEnabled = 'VirtualVideoAdapterEnabled'; MonitorMaximumCount = 'MonitorMaximumCount'
        MonitorResolutionMaximum = 'MonitorResolutionMaximum'; HighlyAvailable = 'IsHighlyAvailable'; NumLock = 'NumLockEnabled'
        BootOrder = 'BootOrder'; DiskIO = 'DiskIO'; NetworkUtilization = 'NetworkUtilization'
        Description = 'Description'; CostCenter = 'CostCenter'; Tag = 'Tag'; QuotaPoint = 'QuotaPoint'
    }
    $vm = [Microsoft.VirtualManager.Engine.VmmStore]::JobGroup($JobGroup)
    $vm.ID = [guid]::NewGuid()
    foreach ($parameter in $properties.Keys) {
        if ($PSBoundParameters.ContainsKey($parameter)) { $vm.($properties[$parameter]) = $PSBoundParameters[$parameter] }
    }
    $store.VMs.Add($vm)
    $store.Save()
    [Microsoft.VirtualManager.Engine.VmmStore]::EndJobGroup($JobGroup)
    $vm
}
