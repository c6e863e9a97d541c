/*
 * Declares an RPC object type with no members or behaviour.
 */
namespace com.obrovan.dweb.Rpc.Objects
{
    public class AlarmId
    {
    }
}
