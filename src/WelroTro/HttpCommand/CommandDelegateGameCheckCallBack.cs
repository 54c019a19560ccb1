/*
 * Callback type that receives a single integer status code.
 */
namespace WelroTro.HttpCommand
{
    public delegate void CommandDelegateGameCheckCallBack(int status);
}
