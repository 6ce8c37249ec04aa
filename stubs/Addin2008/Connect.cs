// Stand-in for the add-in build for SSMS 2008, which this code base does not hold. It keeps what the
// host hands it and answers only the commands named after its own class.
using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;

namespace EvraRex.MarsOne.Addin2008
{
    public class Connect : IDTExtensibility2, IDTCommandTarget
    {
        protected DTE2 _applicationObject;
        protected AddIn _addInInstance;

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            _applicationObject = (DTE2)application;
            _addInInstance = (AddIn)addInInst;
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        private bool IsOwnCommand(string commandName)
        {
            return commandName.StartsWith(GetType().FullName);
        }

        public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
        {
            if (IsOwnCommand(commandName))
            {
                status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
            }
        }

        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            if (IsOwnCommand(commandName))
            {
                handled = true;
            }
        }
    }
}
