/*
 * Byte operation codes; Convert.ToInt32 gives PublicProject 0, ChatRoom 1.
 */
namespace BDFramework.Net
{
    /// <summary>
    /// 与服务端的操作码
    /// </summary>
    public enum OptCode : byte
    {
        PublicProject,

        ChatRoom
    }
}
