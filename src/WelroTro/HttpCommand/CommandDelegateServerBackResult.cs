/*
 * Receives transport success, reply or error text, and a passed-through callback.
 */
namespace WelroTro.HttpCommand
{
    public delegate void CommandDelegateServerBackResult(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack);
}
