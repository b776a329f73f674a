// Stand-in for VMM's PowerShell abstraction layer: a context with its own runspace that imports the
// VMM module (virtualmachinemanager.psd1) from the folder it is given, typed command wrappers, a script
// builder, and the results of a run (outputs as T, errors with their recommended action).
namespace Microsoft.VirtualManager.PowerShellAbstractionLayer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Text;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers;

    public class GeneratedCommand<T>
    {
        public GeneratedCommand(ParameterSet parameterSet)
        {
            ParameterSet = parameterSet;
        }

        public ParameterSet ParameterSet { get; private set; }
    }

    public class ScriptBuilder
    {
        private readonly StringBuilder script = new StringBuilder();

        public void AddLine(string variable, ParameterSet parameterSet)
        {
            script.Append('$').Append(variable).Append(" = ").Append(parameterSet.CommandName);
            foreach (KeyValuePair<string, object> parameter in parameterSet.GetParameters())
            {
                script.Append(" -").Append(parameter.Key).Append(" '").Append(parameter.Value.ToString().Replace("'", "''")).Append('\'');
            }
            script.AppendLine();
        }

        public void AddVariableToOutput(string variable)
        {
            script.Append('$').AppendLine(variable);
        }

        public string GenerateScript()
        {
            return script.ToString();
        }
    }

    public class InvocationError
    {
        public InvocationError(ErrorRecord record)
        {
            Message = record.ToString();
            RecommendedActionCLI = record.ErrorDetails == null ? null : record.ErrorDetails.RecommendedAction;
        }

        public string Message { get; private set; }
        public string RecommendedActionCLI { get; private set; }

        public override string ToString() { return Message; }
    }

    public class InvocationResults<T>
    {
        public InvocationResults(IEnumerable<PSObject> output, IEnumerable<ErrorRecord> errors)
        {
            Output = output.Select(o => o.BaseObject).OfType<T>().ToList();
            Errors = errors.Select(e => new InvocationError(e)).ToList();
        }

        public IList<T> Output { get; private set; }
        public IList<InvocationError> Errors { get; private set; }
    }

    public class PowerShellAsyncResult
    {
        public PowerShellAsyncResult(Collection<PSObject> output, IEnumerable<ErrorRecord> errors)
        {
            Output = output;
            Errors = errors.ToList();
        }

        public Collection<PSObject> Output { get; private set; }
        public IList<ErrorRecord> Errors { get; private set; }
    }

    public class PowerShellAsyncResult<T> : PowerShellAsyncResult
    {
        public PowerShellAsyncResult(Collection<PSObject> output, IEnumerable<ErrorRecord> errors) : base(output, errors) { }
    }

    public interface IPowerShellContext
    {
        PowerShellAsyncResult<T> BeginInvoke<T>(GeneratedCommand<T> command, AsyncCallback callback, object state);
        PowerShellAsyncResult BeginInvoke(string script, AsyncCallback callback, object state);
        InvocationResults<T> EndInvoke<T>(PowerShellAsyncResult<T> result);
        InvocationResults<T> EndInvoke<T>(PowerShellAsyncResult result);
    }

    public class PowerShellContext : IPowerShellContext
    {
        private readonly Runspace runspace;

        public PowerShellContext(string modulePath)
        {
            runspace = RunspaceFactory.CreateRunspace(InitialSessionState.CreateDefault());
            runspace.Open();
            Run(ps => ps.AddCommand("Import-Module").AddParameter("Name", Path.Combine(modulePath, "virtualmachinemanager.psd1")).AddParameter("ErrorAction", "Stop"));
        }

        public PowerShellAsyncResult<T> BeginInvoke<T>(GeneratedCommand<T> command, AsyncCallback callback, object state)
        {
            Collection<ErrorRecord> errors;
            Collection<PSObject> output = Run(ps =>
            {
                ps.AddCommand(command.ParameterSet.CommandName);
                foreach (KeyValuePair<string, object> parameter in command.ParameterSet.GetParameters())
                {
                    ps.AddParameter(parameter.Key, parameter.Value);
                }
            }, out errors);
            return new PowerShellAsyncResult<T>(output, errors);
        }

        public PowerShellAsyncResult BeginInvoke(string script, AsyncCallback callback, object state)
        {
            Collection<ErrorRecord> errors;
            Collection<PSObject> output = Run(ps => ps.AddScript(script), out errors);
            return new PowerShellAsyncResult(output, errors);
        }

        public InvocationResults<T> EndInvoke<T>(PowerShellAsyncResult<T> result)
        {
            return new InvocationResults<T>(result.Output, result.Errors);
        }

        public InvocationResults<T> EndInvoke<T>(PowerShellAsyncResult result)
        {
            return new InvocationResults<T>(result.Output, result.Errors);
        }

        private Collection<PSObject> Run(Action<PowerShell> build)
        {
            Collection<ErrorRecord> errors;
            Collection<PSObject> output = Run(build, out errors);
            if (errors.Count > 0)
            {
                throw new InvalidOperationException(errors[0].ToString());
            }
            return output;
        }

        private Collection<PSObject> Run(Action<PowerShell> build, out Collection<ErrorRecord> errors)
        {
            using (PowerShell ps = PowerShell.Create())
            {
                ps.Runspace = runspace;
                build(ps);
                Collection<PSObject> output;
                try
                {
                    output = ps.Invoke();
                }
                catch (RuntimeException e)
                {
                    output = new Collection<PSObject>();
                    ps.Streams.Error.Add(e.ErrorRecord);
                }
                errors = new Collection<ErrorRecord>(ps.Streams.Error.ToList());
                return output;
            }
        }
    }
}

namespace Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>The parameters of one VMM cmdlet: every public property that is set becomes a parameter.</summary>
    public abstract class ParameterSet
    {
        private readonly string commandName;

        protected ParameterSet(string commandName)
        {
            this.commandName = commandName;
        }

        public string CommandName { get { return commandName; } }

        public IEnumerable<KeyValuePair<string, object>> GetParameters()
        {
            return GetType().GetProperties()
                .Where(p => p.DeclaringType != typeof(ParameterSet) && p.GetValue(this) != null)
                .Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(this)));
        }
    }
}

namespace Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCLogicalNetwork
{
    using Microsoft.VirtualManager.Remoting;

    public static class GetSCLogicalNetwork
    {
        public static GeneratedCommand<LogicalNetwork> Create(ParameterSets.GlobalListSet parameterSet)
        {
            return new GeneratedCommand<LogicalNetwork>(parameterSet);
        }

        public static class ParameterSets
        {
            public class GlobalListSet : ParameterSet
            {
                public GlobalListSet() : base("Get-SCLogicalNetwork") { }
                public string Name { get; set; }
            }
        }
    }
}

namespace Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCUserRole
{
    using Microsoft.VirtualManager.Remoting;

    public static class GetSCUserRole
    {
        public static GeneratedCommand<UserRole> Create(ParameterSets.UnspecifiedSet parameterSet)
        {
            return new GeneratedCommand<UserRole>(parameterSet);
        }

        public static class ParameterSets
        {
            public class UnspecifiedSet : ParameterSet
            {
                public UnspecifiedSet() : base("Get-SCUserRole") { }
                public string Name { get; set; }
            }
        }
    }
}

namespace Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVMMServer
{
    using Microsoft.SystemCenter.VirtualMachineManager.Remoting;

    public static class GetSCVMMServer
    {
        public static GeneratedCommand<ServerConnection> Create(ParameterSets.UnspecifiedSet parameterSet)
        {
            return new GeneratedCommand<ServerConnection>(parameterSet);
        }

        public static class ParameterSets
        {
            public class UnspecifiedSet : ParameterSet
            {
                public UnspecifiedSet() : base("Get-SCVMMServer") { }
                public string ComputerName { get; set; }
            }
        }
    }
}

namespace Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVirtualMachine
{
    public static class GetSCVirtualMachine
    {
        public static class ParameterSets
        {
            public class IDSet : ParameterSet
            {
                public IDSet() : base("Get-SCVirtualMachine") { }
                public string Name { get; set; }
            }
        }
    }
}
