#region Using Directives

using System;
using Extensibility;
using EnvDTE;
using EnvDTE80;
//add reference to addin2008
using EvraRex.MarsOne.Addin2008;
using EvraRex.MarsOne.Addin2008R2;
using EvraRex.MarsOne.Framework;
#endregion
namespace EvraRex.MarsOne.Addin2008Proxy
{    
    /// <summary>
    /// The object for implementing an Add-in.
    /// </summary>
    public class Connect : IDTExtensibility2, IDTCommandTarget
    {

        /// <summary>
        /// This holds the add-in build that receives every forwarded call. It stays null until
        /// OnConnection succeeds and is reset to null when OnConnection fails.
        /// </summary>
        private IDTExtensibility2 _conn;
        private DTE2 _applicationObject;
        private AddIn _addInInstance;

        /// <summary>
        /// Implements the constructor for the Add-in object. Place your initialization code within this method.
        /// </summary>
        public Connect()
        {
        }

        /// <summary>
        /// Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.
        /// </summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        /// 
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // Any failure while choosing, creating or connecting the delegate is caught so the
            // host does not see an exception. The add-in then stays loaded but does nothing.
            try
            {
                // A wrong type for addInInst or its DTE raises an InvalidCastException. The catch
                // below logs it and leaves the proxy inert.
                _addInInstance = (AddIn)addInInst;
                _applicationObject = (DTE2)_addInInstance.DTE;
                //create objects
                
                if (_applicationObject.Version.StartsWith("2007"))
                {
                    // Host versions whose string begins with "2007" get the 2008 build. Every
                    // other version, including any unexpected one, falls through to the R2 build.
                    _conn = new EvraRex.MarsOne.Addin2008.Connect();                    
                }
                else
                {
                    _conn = new EvraRex.MarsOne.Addin2008R2.Connect();                    
                }
                //invoke
                _conn.OnConnection(application, connectMode, addInInst, ref custom);

            }
            catch (Exception ex)
            {
                // Clearing the delegate here makes every later event a no-op, including the case
                // where construction succeeded but the delegate's own OnConnection threw, so a
                // half-initialised add-in never receives further calls.
                _conn = null;
                // The fixed message marks the proxy as the failing layer, and the next entry keeps
                // the exception with its stack trace.
                LocalLogger.Logger.Error("Proxy For SSMS 2008 AND SSMS 2008 R2 Fail.");
                LocalLogger.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.
        /// </summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            // These null checks skip forwarding after a failed or absent connection. They apply to
            // the unload, update, startup and shutdown events alike.
            if (_conn != null)
            {
                _conn.OnDisconnection(disconnectMode, ref custom);
            }
        }

        /// <summary>
        /// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.
        /// </summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnAddInsUpdate(ref Array custom)
        {
            if (_conn != null)
            {
                _conn.OnAddInsUpdate(ref custom);
            }
        }

        /// <summary>
        /// Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.
        /// </summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        public void OnStartupComplete(ref Array custom)
        {
            if (_conn != null)
            {
                _conn.OnStartupComplete(ref custom);
            }
        }

        /// <summary>
        /// Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
        /// </summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />	
        public void OnBeginShutdown(ref Array custom)
        {
            if (_conn != null)
            {
                _conn.OnBeginShutdown(ref custom);
            }
        }

        /// <summary>
        /// Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated.
        /// </summary>
        /// <param term='commandName'>The name of the command to determine state for.</param>
        /// <param term='neededText'>Text that is needed for the command.</param>
        /// <param term='status'>The state of the command in the user interface.</param>
        /// <param term='commandText'>Text requested by the neededText parameter.</param>
        /// <seealso class='Exec' />
        public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
        {
            // The chosen build is held only as IDTExtensibility2. If it does not also implement
            // IDTCommandTarget, QueryStatus leaves status and commandText exactly as the host
            // passed them in.
            var target = _conn as IDTCommandTarget;
            if (target != null)
            {
                target.QueryStatus(commandName, neededText, ref status, ref commandText);
            }
        }

        /// <summary>
        /// Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.
        /// </summary>
        /// <param term='commandName'>The name of the command to execute.</param>
        /// <param term='executeOption'>Describes how the command should be run.</param>
        /// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
        /// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
        /// <param term='handled'>Informs the caller if the command was handled or not.</param>
        /// <seealso class='Exec' />
        public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
        {
            // Same cast as in QueryStatus. When no delegate handles the command, handled keeps the
            // caller's value, and varOut is left untouched.
            var target = _conn as IDTCommandTarget;
            if (target != null)
            {
                target.Exec(commandName, executeOption, ref varIn, ref varOut, ref handled);
            }
        }
    }
}
