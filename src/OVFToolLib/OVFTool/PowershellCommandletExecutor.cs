namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using Microsoft.Win32;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCLogicalNetwork;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCUserRole;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVHD;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVirtualMachine;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVMMServer;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer;
    using Microsoft.VirtualManager.Remoting;
    using Microsoft.VirtualManager.Utils;
    using Microsoft.SystemCenter.VirtualMachineManager.Remoting;
    using System;
    using System.Collections.Generic;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVMHost;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVMHostCluster;

    public class PowershellCommandletExecutor
    {
        private static IPowerShellContext psContext;
     
        private static int vmcount = 0;
        private static int vhdcount = 0;

        public static string SetPSD1Path()
        {
            string regkeypath = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Microsoft System Center Virtual Machine Manager Administrator Console\\Setup", "InstallPath", null);
            if (regkeypath == null)
            {
                throw new Exception("Error: Run OVF Tool on a machine with VMM Server or VMM Client installed.");                
            }
            regkeypath = regkeypath + @"bin";
            return regkeypath;
        }
        
        static PowershellCommandletExecutor()
        {
            string filepath = SetPSD1Path();
            
            psContext = new PowerShellContext(filepath);
        }
                
        public static List<LogicalNetwork> GetAllLogicalNetworks(string logicalnetworkname)
        {
            GetSCLogicalNetwork.ParameterSets.GlobalListSet parameterSet = new GetSCLogicalNetwork.ParameterSets.GlobalListSet();
            parameterSet.Name = logicalnetworkname;
            GeneratedCommand<LogicalNetwork> command = GetSCLogicalNetwork.Create(parameterSet);
            InvocationResults<LogicalNetwork> results = psContext.EndInvoke(psContext.BeginInvoke(command, null, null));
            return (List<LogicalNetwork>)results.Output;
        }
        public static List<UserRole> GetUserRoleByName(string UserRole)
        {
            GetSCUserRole.ParameterSets.UnspecifiedSet parameterSet = new GetSCUserRole.ParameterSets.UnspecifiedSet();
            parameterSet.Name = UserRole;
            GeneratedCommand<UserRole> command = GetSCUserRole.Create(parameterSet);
            InvocationResults<UserRole> results = psContext.EndInvoke(psContext.BeginInvoke(command, null, null));
            return (List<UserRole>)results.Output;
        }
        public static List<ServerConnection> GetVMMServerByName(string vmmserver)
        {
            GetSCVMMServer.ParameterSets.UnspecifiedSet parameterSet = new GetSCVMMServer.ParameterSets.UnspecifiedSet();
            parameterSet.ComputerName = vmmserver;
            GeneratedCommand<ServerConnection> command = GetSCVMMServer.Create(parameterSet);
            InvocationResults<ServerConnection> results = psContext.EndInvoke(psContext.BeginInvoke(command, null, null));
            return (List<ServerConnection>)results.Output;
        }
        public static void GetDataForExportScript(string vmmserver, string VMName)
        {
            ScriptBuilder builder = new ScriptBuilder();
            builder.AddLine("VM", new GetSCVirtualMachine.ParameterSets.IDSet { Name = VMName });
            builder.AddVariableToOutput("VM");
            string script = builder.GenerateScript();
            System.Console.WriteLine(script);
            InvocationResults<VM> results = psContext.EndInvoke<VM>(psContext.BeginInvoke(script, null, null));
            if (results.Output.Count == 0)
            {
                for (int i = 0; i < results.Errors.Count; i++)
                {
                    System.Console.WriteLine(results.Errors[i].ToString());
                    System.Console.WriteLine(results.Errors[i].RecommendedActionCLI);
                }

                throw new Exception("VM with given name not found " + VMName);
            }
            vmcount = results.Output.Count;
            vhdcount = ((VMBase)results.Output[0]).VirtualHardDisks.Length;
        }
    }
}
