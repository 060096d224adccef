/*
 * Contract for a protocol handler: it takes socket bytes in and pushes controller replies to a
 * Connection.
 */
namespace display_viewer.com
{
    public interface IProtocol
    {
        void HandleDataFromSocket(byte[] data, int noOfBytes);
        void HandleDataFromCu(Connection con);
    }
}
