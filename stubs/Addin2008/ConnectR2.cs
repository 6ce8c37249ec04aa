// Stand-in for the add-in build for SSMS 2008 R2, which this code base does not hold; it behaves as
// the 2008 stand-in under its own class name.
namespace EvraRex.MarsOne.Addin2008R2
{
    public class Connect : EvraRex.MarsOne.Addin2008.Connect
    {
    }
}
