// Does the part of SQL Server Management Studio that loads an add-in, and no more: it is a
// stand-in for the host, which can't be had here.
using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace MarsOne.Examples
{
    public static class SsmsHost
    {
        /// <summary>
        /// A host object of an automation interface that answers the properties given to it.
        /// </summary>
        private class HostObject : RealProxy
        {
            private readonly Func<string, object> property;

            public HostObject(Type type, Func<string, object> property) : base(type)
            {
                this.property = property;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                return new ReturnMessage(property(call.MethodName.Replace("get_", "")), null, 0, call.LogicalCallContext, call);
            }
        }

        public static DTE2 CreateDte(string version)
        {
            return (DTE2)new HostObject(typeof(DTE2), name => name == "Version" ? version : null).GetTransparentProxy();
        }

        public static AddIn CreateAddIn(DTE2 dte)
        {
            return (AddIn)new HostObject(typeof(AddIn), name => name == "DTE" ? dte : null).GetTransparentProxy();
        }

        /// <summary>
        /// Loads the proxy as the host does, runs COMMAND through it and unloads it; returns the
        /// status and handled values that came back.
        /// </summary>
        public static string Run(string version, string command)
        {
            DTE2 dte = CreateDte(version);
            return Run(dte, CreateAddIn(dte), command);
        }

        public static string Run(DTE2 dte, object addIn, string command)
        {
            EvraRex.MarsOne.Addin2008Proxy.Connect connect = new EvraRex.MarsOne.Addin2008Proxy.Connect();
            Array custom = new object[0];
            connect.OnConnection(dte, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
            connect.OnStartupComplete(ref custom);
            vsCommandStatus status = vsCommandStatus.vsCommandStatusUnsupported;
            object commandText = null;
            connect.QueryStatus(command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref commandText);
            object varIn = null, varOut = null;
            bool handled = false;
            connect.Exec(command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            connect.OnBeginShutdown(ref custom);
            connect.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            return "status=" + status + " handled=" + handled;
        }
    }
}
